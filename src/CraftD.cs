/*
 * Asset for one upgradable ability: display texts, icon and unit, one AbilityLevel per upgrade
 * holding the items it requires, the player level needed, and the ability's value per level.
 */
using SubjectNerd.Utilities;
using UnityEngine;

[CreateAssetMenu(menuName = "CraftD")]
public class CraftD : ScriptableObject
{
    public string header;
    public string body;
    public string unit;
    public AbilityType abilityType;

    public Sprite sprite;
    [Reorderable(order = 1)]
    public AbilityLevel[] ability;
    [Reorderable]
    public int[] Results;
    public int playerLevelRequire = 1;

    [System.Serializable]
    public class AbilityLevel
    {
        [Reorderable(order = 0)]
        public Requirement[] rq;
    }

    [System.Serializable]
    public class Requirement
    {
        public DropD dropD;
        public int count;
    }

}
