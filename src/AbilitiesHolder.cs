/*
 * Persistent singleton that looks up each AbilityType's CraftD and returns that ability's numeric
 * value from its Results array. The value is taken either for the level stored in the save data or
 * for a level the caller passes in; a level of zero or below gives Results[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilitiesHolder : MonoBehaviour
{
    public static AbilitiesHolder instance;
    public List<CraftD> craftDs;

    private void Awake()
    {
        // DontDestroyOnLoad runs before the duplicate check, so a second copy is first marked
        // persistent and then destroyed.
        DontDestroyOnLoad(gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
           Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }

    public int GetStartingValue(AbilityType aType)
    {
        // Uses the first CraftD with a matching type; if none matches, the Find result is null and
        // reading Results throws.
        return craftDs.Find((item)=>item.abilityType == aType).Results[0];
    }

    public int GetValue(AbilityType aType)
    {
        int curLevel = 0;
        // A null save list or a missing entry both count as level 0 and so give the starting
        // value.
        if (SaveLoad.Instance.loadingData.abilitiesData != null)
        curLevel = SaveLoad.Instance.loadingData.abilitiesData.Find((item) => item.idIndex == (int)aType)?.level ?? 0;
        if (curLevel <= 0) return GetStartingValue(aType);
        // Level L reads Results[L], so a CraftD whose levels go up to N needs N + 1 entries in
        // Results.
        return craftDs.Find((item) => item.abilityType == aType).Results[curLevel];
    }

    public int GetValue(AbilityType aType, int level)
    {
        if (level <= 0)
        {
            return GetStartingValue(aType);
        }
        // Unlike the other lookups, a missing CraftD here prints a message and returns 0.
        if (craftDs.Find((item) => item.abilityType == aType) != null)
        return craftDs.Find((item) => item.abilityType == aType).Results[level];
        print("NO ABILITY HAS FOUND IN ABILITY HOLDER" + aType);
        return 0;
    }
    
}
