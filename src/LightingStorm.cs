/*
 * Plays a one-shot lightning effect. It plays a sound, steps through the sprite frames every 0.03
 * seconds, and destroys its object one second after the last frame's wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightingStorm : MonoBehaviour
{
    public Sprite[] sprites;
    SpriteRenderer spriteRenderer;
    AudioSource sfx;

    IEnumerator Lighting()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            spriteRenderer.sprite = sprites[i];
            yield return new WaitForSeconds(0.03f);
            // This is checked after the wait. With 10 sprites the object is removed about 0.3 s
            // plus 1 s after Start.
            if(i == sprites.Length - 1)
            {
                Destroy(gameObject, 1f);
            }
        }
    }

    void Start()
    {
        sfx = GetComponent<AudioSource>();
        SoundManager.PlaySFX(sfx, 0.95f, 1f, 0.4f, 0.6f);
        spriteRenderer = GetComponent<SpriteRenderer>();
        StartCoroutine(Lighting());
    }

    void Update()
    {
    }
}
