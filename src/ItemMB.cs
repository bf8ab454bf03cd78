using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Базовый класс элемента. будет применен к итемам на слоте и инвентаре. его можно будет вытягивать в перетаскивании. этот класс не для обработки, он будет посылать запросы в слоту MB.
/// </summary>
public class ItemMB : MonoBehaviour
{
    public int count;
    public SlotMB slot;

    public Text textGO;
    public Image imageGO;

    public DropD dropD;

    public void Awake()
    {
    }

    public void UpdateItemVisual()
    {
        if (dropD != null)
        {
            this.textGO.text = count.ToString();
            imageGO.sprite = this.dropD.sprite;
        }
    }

    public void PutNullDropD()
    {
        this.dropD = null;
        this.count = 0;
        TurnOff();
    }

    public void TurnOn()
    {
        textGO.gameObject.SetActive(true);
        imageGO.gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        textGO.gameObject.SetActive(false);
        imageGO.gameObject.SetActive(false);
    }
}
