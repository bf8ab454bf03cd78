/*
 * Asset grouping audio clips and float volumes under inspector headers for backpack, block, drop,
 * power-up, craft, smelter, bullet and ability sounds. Other code reads it through
 * SoundManager.SoundTheme; BackpackAudio, for example, plays its pickUp clip from it. The four
 * slot clips share the single BackPackSlotVolume, and Block_Spawn has no volume field of its own,
 * so any level change for them has to happen wherever they are played.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="SoundTheme")]

public class SoundTheme : ScriptableObject
{
    [Header("Backpack")]
    public AudioClip BackPack_Open;
    public AudioClip BackPack_Close;
    public float Backpack_Volume;
    public AudioClip slotTake;
    public AudioClip slotDrop;
    public AudioClip slotDrag;
    public AudioClip slotNoSpace;
    public float BackPackSlotVolume;
    public AudioClip InventoryIsFull;
    public float InventoryIsFullVolume;
    [Header("Block")]
    public AudioClip BlockDestroy;
    public float BlockDestroyVolume;
    public AudioClip BlockDestroyByTurret;
    public float BlockDestroyByTurretVolume;
    public AudioClip Block_Hit;
    public float Block_HitVolume;
    public AudioClip Block_Spawn;
    [Header("Drop")]
    public AudioClip spawn;
    public float spawnVolume;
    public AudioClip pickUp;
    public float pickUpVolume;
    public AudioClip GoldCoin;
    public float GoldCoinVolume;
    [Header("PowerUp")]
    public AudioClip HP_PickUp;
    public float HP_PickUp_Volume;
    [Header("Craft")]
    public AudioClip CraftLevelUp;
    public float CraftLevelUpVolume;
    [Header("Smelter")]
    public AudioClip productReady;
    public float productReadyVolume;
    [Header("Bullets")]
    public AudioClip Shot;
    public float ShotVolume;
    [Header("Abilities")]
    public AudioClip Lighting;
    public float LightingVolume;

}
