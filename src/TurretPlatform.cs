/*
 * Shows the turret's remaining HP as a row of shield pieces. Awake puts one TurretProtection per
 * child of protectionGroup into slots 1 onward, leaves slot 0 empty, and then shows only the
 * pieces whose index is below the current HP. When HP drops, each piece at or above the new HP
 * plays its destroy animation with an effect. A restart repairs pieces up to the maximum-HP
 * ability, and a range of pieces can also be repaired directly.
 */
using UnityEngine;

public class TurretPlatform : MonoBehaviour
{
    public static TurretPlatform instance;

    public GameObject vfxDestroy;
    public Transform protectionGroup;
    public TurretProtection[] protections;
    public Animation anim;

    float time;
    float speedTime;

    
    public int PosY = 2;
    public float MinX = 1f;

    public void Init()
    {
        for(int i = 0; i < protections.Length; i++)
        {
            if(protections[i] != null)
            {
                if (i > Hp - 1)
                {
                    protections[i].gameObject.SetActive(false);
                }
                else
                {
                    protections[i].gameObject.SetActive(true);
                }
            }
        }
    }

    void Awake()
    {
        // One extra slot puts piece n at index n; index 0 stays null and every loop skips nulls.
        protections = new TurretProtection[protectionGroup.childCount + 1];

        for (int i = 0; i < protectionGroup.childCount; i++)
        {
            // Each piece is the first child of a group child.
            protections[i + 1] = protectionGroup.GetChild(i).GetChild(0).gameObject.GetComponent<TurretProtection>();
        }

        Init();

        instance = this;

        anim = GetComponent<Animation>();

        EventManager.OnRestart.AddListener(RepairAllPlatforms);
    }

    void Start()
    {
        HPBar.OnHpChanged.AddListener(DamagePlatforms);
    }

    int MaximumHp
    {
        get
        {
            return AbilitiesHolder.instance.GetValue(AbilityType.maximumHp);
        }
    }

    int Hp
    {
        get
        {
            return HPBar.hpBarInstance.HP;
        }
    }

    public void DamagePlatforms()
    {
        // Walks down from the top and touches slot i-1: with 6 slots and HP 3, slots 5, 4 and 3
        // are destroyed.
        for (int i = protections.Length; i > Hp; i--)
        {
            if(i > 0)
            {
                // Skips pieces that are destroyed, mid-destroy or inactive, so repeated HP events
                // don't replay the effect.
                if(protections[i - 1] != null && protections[i - 1].isDestroyed == false && protections[i - 1].isDestroying == false && protections[i - 1].gameObject.activeInHierarchy)
                {
                    Vector3 pos = protections[i - 1].transform.position;
                    pos.z -= 2;

                    Instantiate(vfxDestroy, pos, Quaternion.identity);
                    protections[i - 1].DestroyIt();
                }
            }
        }
    }

    public void RepairAllPlatforms()
    {
        int repairCount;

        // Caps repairs at the array size: a maximum HP of 10 with 6 slots repairs slots 0 to 5.
        if(MaximumHp > protections.Length)
        {
            repairCount = protections.Length;
        }
        else
        {
            repairCount = MaximumHp;
        }

        for (int i = 0; i < repairCount; i++)
        {
            if (protections[i] != null)
            {
                protections[i].RepairIt();
            }
        }
    }

    public void RepairRangePlatforms(int x1, int x2)
    {
        //prevent them from going out of range
        if (x2 >= protections.Length)
        {
            // x2 is clamped to the last slot; x1 must already be 0 or more.
            x2 = protections.Length - 1;
        }

        for (int i = x1; i <= x2; i++)
        {
            if (protections[i] != null)
            {
                protections[i].RepairIt();
            }
        }
    }
}
