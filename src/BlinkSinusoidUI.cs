/*
 * Once StartBlink is called, fades an Image back and forth between its starting colour and
 * endColor along a sine wave. Stop, which is also hooked to the restart event, lets the blink go
 * on until the blend falls to 0.1 or below, then restores the start colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkSinusoidUI : MonoBehaviour
{
    public float speed = 1f;
    private Color startColor;
    public Color endColor;
    Image spriteR;

    bool isBlinking = false;
    bool stop = false;
    float sin = 0;

    void Start()
    {
        EventManager.OnRestart.AddListener(Stop);
        spriteR = GetComponent<Image>();
        startColor = spriteR.color;
    }




    void Update()
    {
        if (isBlinking)
        {

            // Shifts the sine into the range 0 to 1. With speed 1, one full cycle takes 2π
            // seconds, about 6.3.
            sin = (Mathf.Sin(Time.time * speed) + 1) / 2;
            spriteR.color = Color.Lerp(startColor, endColor, sin);

            if (stop && sin <= 0.1)
            {
                isBlinking = false;
                spriteR.color = startColor;
            }
        }

    }

    public void Stop()
    {
        stop = true;
    }

    public void StartBlink()
    {
        stop = false;
        isBlinking = true;
    }

}
