/*
 * At wake, replaces the renderer's sprite with the sprite of the same name from the given atlas,
 * or from the shared GUI atlas when none is assigned.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SpritePicker : MonoBehaviour
{
    public SpriteAtlas atlas;
    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        string spriteName = spriteRenderer.sprite.name;

        if(atlas == null)
        {
            spriteRenderer.sprite = AtlasManager.Gui.GetSprite(spriteName);
        }
        else
        {
            spriteRenderer.sprite = atlas.GetSprite(spriteName);
        }
    }
}
