using UnityEngine;

public class ItemChaser : MonoBehaviour
{
    public static ItemChaser instance;
    public ItemMB itemMB;

    void Awake()
    {
        instance = this;
        itemMB = GetComponent<ItemMB>();
    }

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
