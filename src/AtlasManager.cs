/*
 * Copies the three sprite atlases set in the inspector into static fields, on Awake and again on
 * every OnEnable, so other code can reach them without a reference to this component.
 */
using UnityEngine.U2D;
using UnityEngine;

public class AtlasManager : MonoBehaviour
{
    public SpriteAtlas dropAndBlocks;
    public static SpriteAtlas DropAndBlocks;
    public SpriteAtlas player;
    public static SpriteAtlas Player;
    public SpriteAtlas gui;
    public static SpriteAtlas Gui;

    private void Awake()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        DropAndBlocks = dropAndBlocks;
        Player = player;
        Gui = gui;
    }
}
