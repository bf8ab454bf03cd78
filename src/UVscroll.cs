/*
 * Scrolls a texture by uvAnimationRate per second. The offset builds up every frame but is applied
 * only while the renderer is enabled. It writes the shared material, so every renderer using that
 * material scrolls too.
 */
using UnityEngine;
using UnityEngine.UI;

public class UVscroll : MonoBehaviour
{
    Renderer r;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void Start()
    {
        r = GetComponent<Renderer>();
    }

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);

        if (r.enabled)
        {
            r.sharedMaterial.SetTextureOffset(textureName, uvOffset);
        }
    }
}
