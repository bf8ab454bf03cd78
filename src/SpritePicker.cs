/*
 * At wake, replaces the renderer's sprite with the sprite of the same name from the given atlas,
 * or from the shared GUI atlas when none is assigned.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SpritePicker : MonoBehaviour
{
    public SpriteAtlas atlas;
    SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        string name = sprite.sprite.name;

        if(atlas == null)
        {
            sprite.sprite = AtlasManager.Gui.GetSprite(name);
        }
        else
        {
            sprite.sprite = atlas.GetSprite(name);
        }
    }
}
