/*
 * A sprite button driven by mouse events on its collider. Pressing swaps in a pressed sprite
 * looked up in the GUI atlas by the original's name plus _Pressed. Releasing restores the
 * original, and a release over the same object fires the serialized events. Enabling or disabling
 * resets the sprite, so a button hidden while pressed comes back unpressed.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class OtherEvents
{
    public UnityEvent events;
}

public class SpriteButton : MonoBehaviour
{
    [SerializeField]
    public OtherEvents OnClickEvent;

    public SpriteRenderer spriteR;
    public Sprite original;
    public Sprite pressed;

    void OnEnable()
    {
        if (spriteR != null && original != null)
        {
            spriteR.sprite = original;
        }
    }

    void OnDisable()
    {
        if (spriteR != null && original != null)
        {
            spriteR.sprite = original;
        }
    }

    public void InitSprites()
    {
        spriteR = GetComponent<SpriteRenderer>();

        if (spriteR != null)
        {
            if (original == null)
            {
                // An original set in the inspector takes priority over the renderer's current
                // sprite.
                original = spriteR.sprite;
            }

            if (original != null && AtlasManager.Gui != null)
            { 
                pressed = AtlasManager.Gui.GetSprite(original.name + "_Pressed");
            }
        }
    }

    public void Start()
    {
        InitSprites();
    }

    public void OnMouseDown()
    {
        // If no pressed sprite was found, the button keeps its look while held.
        if (pressed != null)
        {
            spriteR.sprite = pressed;
        }
    }

    public void OnMouseUp()
    {
        if (spriteR != null)
        {

            spriteR.sprite = original;
        }
    }

    public void OnMouseUpAsButton()
    {
        OnClickEvent.events.Invoke();
    }
}
