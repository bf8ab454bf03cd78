/*
 * Shrinks this object by half a unit per second, so from the scale 1 set in Awake it vanishes in
 * two seconds; then it restores the scale, empties and hides the ItemMB, saves its slot and
 * removes itself.
 */
using UnityEngine;

public class ItemTrash : MonoBehaviour
{
    public ItemMB item;
    Vector3 startScale;
    void Awake()
    {
        item = this.GetComponent<ItemMB>();
        transform.localScale = Vector3.one;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.localScale -= Time.deltaTime * Vector3.one * 0.5f;

        if (this.transform.localScale.x <= 0)
        {

            transform.localScale = Vector3.one;
            item.dropD = null;
            item.count = 0;
            item.imageGO.gameObject.SetActive(false);
            item.textGO.gameObject.SetActive(false);
            item.slot.SaveSlot();
            Destroy(this);
        }
    }
}
