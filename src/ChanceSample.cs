/*
 * Holds inspector references to a transform, a text and an image, and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChanceSample : MonoBehaviour
{
    
    public Transform transformation;
   
    public Text text;
    public Image sprite;
}
