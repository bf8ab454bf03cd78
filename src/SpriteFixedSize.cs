/*
 * At start, scales the object uniformly so its sprite is targetHeight world units tall; a sprite 2
 * units high with targetHeight 1 gets a scale of 0.5 on every axis.
 */
using UnityEngine;

public class SpriteFixedSize : MonoBehaviour
{
    public float targetHeight;

    void Start()
    {
        //Get the sprite renderer first:
        if (GetComponent<SpriteRenderer>().sprite != null)
        {
            //Get sprite size in units:
            Bounds spriteBounds = GetComponent<SpriteRenderer>().sprite.bounds;

            //Calculate target scale:
            float targetScale = targetHeight / spriteBounds.size.y;

            transform.localScale = new Vector3(targetScale, targetScale, targetScale);
        }
    }
}
