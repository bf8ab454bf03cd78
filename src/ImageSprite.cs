/*
 * On Awake, swaps the image's sprite for the GUI atlas sprite of the same name, so a sprite must
 * already be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSprite : MonoBehaviour
{
    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        var spriteName = image.sprite.name;
        image.sprite = AtlasManager.Gui.GetSprite(spriteName);
    }
}
