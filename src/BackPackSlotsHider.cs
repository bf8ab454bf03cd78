/*
 * Keeps active only as many backpack slot children as the inventorySlots ability value allows. The
 * check runs at start and again on every level-up event.
 */
using UnityEngine;

public class BackPackSlotsHider : MonoBehaviour
{
    void Start()
    {
        UpdateSlots();
        EventManager.OnLevelUp.AddListener(UpdateSlots);
    }
    
    private void UpdateSlots()
    {
        Transform slotsGroup = Backpack.main.slotsGroup.transform;

        for (int i = 0; i < slotsGroup.childCount; i++)
        {
            // With a value of 12, children 0 to 11 stay active and every later child is hidden.
            if (i >= AbilitiesHolder.instance.GetValue(AbilityType.inventorySlots))
            {
                slotsGroup.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                slotsGroup.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    
    void Update()
    {
 
    }
}
