/*
 * Links a UI toggle to a named ToggleData. Start swaps the inspector data for the shared entry
 * with the same ID and shows its state, and every change writes back to that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButtonSaver : MonoBehaviour
{
    Toggle toggle;
    public ToggleData toggleData;

    public void Awake()
    {
        toggle = GetComponent<Toggle>();

        toggleData.toggle = toggle.isOn;
        toggle.onValueChanged.AddListener((bool isOn) => { Save(); });
    }

    void Start()
    {
        Load();
    }

    public void Load()
    {
        toggleData = ToggleData.GetDataByName(toggleData.ID);

        toggle.isOn = toggleData.toggle;
    }

    public void Save()
    {
        toggleData.toggle = toggle.isOn;
    }
}
