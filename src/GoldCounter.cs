/*
 * Keeps every gold label in sync with the saved gold amount and spends gold on purchases. The
 * static Gold property reads and writes SaveLoad's level data directly. Each read or write
 * refreshes every registered label, and only a write raises OnChange. Counters register themselves
 * in Awake, so their Text is ready before Start reads Gold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GoldCounter : MonoBehaviour
{
    public static List<GoldCounter> instances = new List<GoldCounter>();
    Text text;

    public static int Gold
    {
        //if there is bugs in the numbers, it is because there is multiple gold counters
        get
        {
            // Even a plain read rewrites every label.
            UpdateTexts(SaveLoad.Instance.loadingData.levelData.gold);
            return SaveLoad.Instance.loadingData.levelData.gold;
        }
        set
        {
            UpdateTexts(value);
            SaveLoad.Instance.loadingData.levelData.gold = value;
            OnChange.Invoke();
        }
    }

    static void UpdateTexts(int value)
    {
        foreach (var counter in instances)
        {
            // Destroyed counters stay in the list until the next counter wakes, but compare equal to
            // null, so they are skipped.
            if (counter != null)
            {
                counter.text.text = value.ToString();
            }
        }
    }

    public static UnityEvent OnChange = new UnityEvent();
    private void Awake()
    {
        //initializing the list that keeps all the goldcounters in scene
        if (instances == null)
        {
            instances = new List<GoldCounter>();
        }
        instances.RemoveAll(item => item == null);
        //add this to the list of gold counter
        if (!instances.Contains(this))
        {
            instances.Add(this);
        }
        text = GetComponent<Text>();
    }
    // Start is called before the first frame update
    void Start()
    {
        text.text = Gold.ToString();
    }
    public bool EnoughMoneyForBuying(int _gold)
    {
        //checks and makes goldmount count update
        if (Gold >= _gold)
        {
            // Writing through the setter saves the new total, updates the labels and raises
            // OnChange.
            Gold -= _gold;
            return true;
        }
        else
            return false;
    }
}
