/*
 * Keeps a static hit-point count shown on a TextMesh. The count is loaded from the save in Start
 * and written back only when Save is called, and restart resets it to the ability-based maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpScore : MonoBehaviour
{
    public Toggle miningToggle;

    public static HpScore hpScore;

    public static SpriteRenderer sprite;

    public static TextMesh text;

    public static float deltaWidth;

    public static int hp;
    private float startSizeX;

    private int MaximumHp
    {
        get
        {
            return AbilitiesHolder.instance.GetValue(AbilityType.maximumHp);
        }
    }

    void Awake()
    {
        hpScore = this;
        text = GetComponent<TextMesh>();
        EventManager.OnRestart.AddListener(OnRestart);
    }

    void Start()
    {
	    hp = SaveLoad.Instance.loadingData.levelData.hp;

        CheckDead();
    }

    public void MinusHP()
    {
        // From 2 a hit leaves 1. From 1 or less the count goes straight to 0, and CheckDead raises
        // lose and switches the mining toggle on.
        if (hp > 1)
        {
	        hp--;
            text.text = hp.ToString();
        }
        else
        {
            hp = 0;
            CheckDead();
        }
    }

    private void OnRestart()
    {
        hp = MaximumHp;
        text.text = hp.ToString();
    }

    public void Save() 
    {
	    SaveLoad.Instance.loadingData.levelData.hp = hp;
    }

    public void CheckDead()
    {
        text.text = hp.ToString();

        if (hp <= 0)
        {
            LevelManager.isDead = true;

            EventManager.OnLose.Invoke();

            miningToggle.isOn = true;
            LevelManager.isDead = true;
        }
    }
}
