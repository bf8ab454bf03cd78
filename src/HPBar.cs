/*
 * Shows health as a bar whose width, colour and text follow the hit points kept in the save data.
 * The HP setter is the single update path: it clamps to zero, saves, redraws the bar, may start
 * the refill button blinking and raises lose at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPBar : MonoBehaviour
{

	public Gradient gradient;

	// Хелсбар (полоска очков)
	public static HPBar hpBarInstance;
    
	public Image sprite;

	// Текст с текущим кол-вом очков
	public Text text;

	// Текущее количество очков здоровья
	private int hp; 
    
    public static UnityEngine.Events.UnityEvent OnHpChanged = new UnityEngine.Events.UnityEvent();

	// Сдвиг полоски при одном вычитании хп
	public static float deltaWidth;
    private float startSizeX;

    public int HP
    {
	    get
	    {
            // Reading HP also reloads the cached field from the save, so the save data, not the
            // field, is the source of truth.
            deltaWidth = sprite.rectTransform.sizeDelta.x / MaximumHp;

            hp = SaveLoad.Instance.loadingData.levelData.hp;
            return hp;
        }
	    set
        {
            value = Mathf.Max(value, 0);
            hp = value;

            // Width per point comes from the width captured in Start. For example, a 300-wide bar
            // with maximum 10 gives 30 per point, so 4 HP draws 120 wide with the gradient sampled
            // at 0.4.
            deltaWidth = startSizeX / MaximumHp;

            SaveLoad.Instance.loadingData.levelData.hp = value;
            text.text = value.ToString();
            sprite.rectTransform.sizeDelta = new Vector2(value*deltaWidth, sprite.rectTransform.sizeDelta.y);
            sprite.color = gradient.Evaluate((float) value/MaximumHp*1f);
            CheckBink();

            if (hp <= 0)
            {
                hp = 0;
                sprite.rectTransform.sizeDelta = new Vector2(0, sprite.rectTransform.sizeDelta.y);
                LevelManager.isDead = true;
                EventManager.OnLose.Invoke();
            }

            OnHpChanged.Invoke();
        }
    }

    public BlinkSinusoidUI blinkRefillButton;

    private int MaximumHp
    {
        get
        {
            return AbilitiesHolder.instance.GetValue(AbilityType.maximumHp);
        }
    }

    void Awake ()
	{
	    EventManager.OnRestart.AddListener(RefillHp);

	    if (hpBarInstance == null)
	    {
	        hpBarInstance = this;
	    }

	    sprite = GetComponent<Image>();
	}

	private void Start ()
	{
        startSizeX = sprite.rectTransform.sizeDelta.x;

        HP = SaveLoad.Instance.loadingData.levelData.hp;

		text.text = HP.ToString();  
	}

	private void CheckBink()
	{
		// Integer division applies here: with maximum 10 the threshold is 3, so blinking starts at
		// 3 HP or less.
		if (HP <= MaximumHp/3)
		{
		    blinkRefillButton.StartBlink();
		}
	}

    // восстановление хп
    public void RefillHp()
    {
        HP = MaximumHp;
        text.text = HP.ToString();
        TurretPlatform.instance.RepairAllPlatforms();
        blinkRefillButton.Stop();
    }

    public void AddHp(int _hp)
    {
        // Caps the gain at the missing amount. With maximum 10 and HP 8, adding 5 becomes 2,
        // platforms in the range 8 to 10 are repaired, and HP ends at 10.
        if (HP + _hp > MaximumHp)
        {
            _hp = MaximumHp - HP;
        }

        blinkRefillButton.Stop();
        
        TurretPlatform.instance.RepairRangePlatforms(HP, hp + _hp);
        HP += _hp;
        text.text = HP.ToString();
    }
}
