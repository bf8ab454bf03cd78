/*
 * Keeps a MeshRenderer's sorting layer and order in step with two serialized fields. Awake pushes
 * the field values to the renderer, and the properties write through to it whenever they are set
 * from code.
 */
using UnityEngine;

public class SortingLayerExpose : MonoBehaviour
{

    public int sortingOrder;
    public string sortingLayerName = "Default";

    // This property gets and sets the 
    // sorting layer name of the renderer component attached
    // to this object.
    public string SortingLayerName
    {
        get
        {
            return sortingLayerName;
        }

        set
        {
            sortingLayerName = value;
            // Setting the public field alone would not reach the renderer; this setter applies the
            // value at once.
            GetComponent<MeshRenderer>().sortingLayerName = value;
        }
    }

    // This property gets and sets the 
    // sorting order of the renderer component attached 
    // to this object.
    public int SortingOrder
    {
        get
        {
            return sortingOrder;
        }

        set
        {
            sortingOrder = value;
            // Same write-through as the layer name, so the order changes on screen as soon as it
            // is assigned.
            GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
            print("asdf");
        }
    }

    // Awake is called when the script instance
    // is being loaded.
    public void Awake()
    {
        GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
        GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
    }
}
