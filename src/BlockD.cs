/*
 * Asset describing one block type: its sprite and crack colour, its drops, the player level it
 * needs, and the weight and wave-level range that BlockCreator uses to pick it and scale its HP.
 */
using SubjectNerd.Utilities;
using UnityEngine;

[CreateAssetMenu(menuName = "BlockD")]
public class BlockD : ScriptableObject
{
    [Header ("Visual")]
    public string title;
    public Sprite sprite;
    [Header("PlayerLevel")]
    public int playerLevelRequire;
    [Reorderable(order =1)]
    public DropD[] drops;
    public Color cracksColor;
    [Header("Gameplay")]
    public int spawnPercent = 100;
    [Header("WaveLevel")]
    public int minLvlToSpawn = 20;
    public int maxLvlToSpawn = 999;
}
