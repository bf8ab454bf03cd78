using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс отображения текущего и рекордного уровня.
/// </summary>
public class ScoreText : MonoBehaviour
{
    [HideInInspector] public Text text;



    public void Awake()
    {
        this.text = gameObject.GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        Language.LangEvent.AddListener(this.UpdateText);
        EventManager.OnNextWave.AddListener(UpdateText);
        UpdateText();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void UpdateText()
    {
        if (LevelManager.WaveLevel > SaveLoad.Instance.loadingData.levelData.highScore)
        {
            SaveLoad.Instance.loadingData.levelData.highScore = LevelManager.WaveLevel;
        }

        text.text = LevelManager.WaveLevel.ToString() + "/" + SaveLoad.Instance.loadingData.levelData.highScore;
    }
}
