/*
 * Holds a fixed table of UI strings, with English, Russian and Chinese in one row each, and the
 * current language choice. Changing the choice saves it into the level data and fires LangEvent,
 * so listeners can pull new text through GetString. Start restores the saved choice, and the
 * number keys or LanguageSelectButton change it at runtime. Awake has to set instance before other
 * objects call it.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
    /// <summary>
    /// The order of the members matters. Each value, cast to int, is the column read from
    /// foreignStrings, with English as 0, Russian as 1 and Chinese as 2.
    /// </summary>
    public enum LanguageSelect
    {
        English,
        Русский, 
        Chinese
    };

    /// <summary>
    /// A static event, so every subscriber hears about every language change from any Language
    /// instance.
    /// </summary>
    public static UnityEngine.Events.UnityEvent LangEvent = new UnityEngine.Events.UnityEvent();
    public static Language instance;
    /// <summary>
    /// Column 0 is the English key that GetString looks up. Each row needs exactly one entry per
    /// LanguageSelect member.
    /// </summary>
    public static string[,] foreignStrings =
    {
        {"Wave:", "Волна:", "波:"},
        {"ABOUT GAME", "ОБ ИГРЕ", "波:"},
        {"NEW LEVEL!", "НОВЫЙ УРОВЕНЬ!", "波:"},
        {"CLOSE", "ЗАКРЫТЬ", "波:"},
        {"A NEW SKILL AND NEW TYPES OF RESOURCES ARE AVAILABLE", "ДОСТУПЕН НОВЫЙ НАВЫК И НОВЫЕ ТИПЫ РЕСУРСОВ", "波:"},
        {"ROULETTE offer changes every 120 seconds and depends on player's LEVEL", "Предложение РУЛЕТКИ меняется каждые 120 секунд и зависит от УРОВНЯ ИГРОКА", "波:"},
        {"OPTIONS", "НАСТРОЙКИ", "選項"},

        {"MINING IS OVER!", "ДОБЫЧА ОКОНЧЕНА!", "dfsdf"},
        {"SPIN?", "КРУТИТЬ?", "dfsdf"},
        {"YOUR REWARD:","ВАША НАГРАДА:" , "dfsdf"},
        {"WHEEL OF FORTUNE", "КОЛЕСО УДАЧИ", "dfsdf"},
        {"SOUND", "ЗВУК", "dfsdf"},
        {"MUSIC", "МУЗЫКА", "dfsdf"},
        {"Score:", "Счет:", "波:"},
        {"HighScore:", "Наилучший Счет:", "波:"},
        {"MINING COMPLETE:", "ДОБЫЧА ОКОНЧЕНА", "波:"},
        {"EXIT", "ВЫХОД", "波:"},
        {"QUIT THE GAME?", "ВЫЙТИ ИЗ ИГРЫ?", "波:"},
        {"SCORE/HIGHSCORE", "СЧЁТ/НАИЛУЧШИЙ СЧЕТ", "波:"},
        {"Connection Problem. Check internet connection or try later.", "Проблема с соединением. Проверьте подключение к интернету или попробуйте позже.", "波:"},
        {"Video Skipped", "Видео пропущено", "波:"},
        {"TREE OF SKILLS:", "ДРЕВО УМЕНИЙ", "波:"},
        {"CHOOSE A SKILL:", "ВЫБЕРИТЕ НАВЫК", "波:"},
        {"CURRENT LEVEL:", "ТЕКУЩИЙ УРОВЕНЬ", "波:"},
        {"NEXT LEVEL:", "СЛЕДУЮЩИЙ УРОВЕНЬ", "波:"},
        {"BULLETS COUNT", "ЗАПАС СНАРЯДОВ", "波:"},
        {"Increases starting bullets count:", "Увеличение запаса снарядов:", "波:"},
        {"SMELTER EFFICIENCY", "ЭФФЕКТИВНОСТЬ ПЛАВИЛЬНИ", "波:"},
        {"Chance of getting double result in smelter:", "Шанс удвоенного результата плавления:", "波:"},
        {"LASER MODULE", "ЛАЗЕРНЫЙ МОДУЛЬ", "波:"},
        {"Increases the damage of laser module:", "Увеличивает урон лучевого модуля", "波:"},
        {"PROTECTIVE ELEMENTS", "ЗАЩИТНЫЕ ЭЛЕМЕНТЫ", "波:"},
        {"Increases health point of turret:", "Увеличение запаса здоровья пушки:", "波:"},
        {"SILVER SPIKES", "СЕРЕБРЯНЫЕ ШИПЫ", "波:"},
        {"Increases the chance of 2x critical strike:", "Увеличение шанса 2x критического удара:", "波:"},
        {"RAYS COUNT", "КОЛИЧЕСТВО ЛУЧЕЙ", "波:"},
        {"Increases the number of ray bounces:", "Увеличение количества отскоков лучей:", "波:"},
        {"GOLDEN BALLS", "ЗОЛОТЫЕ СНАРЯДЫ", "波:"},
        {"Increases the chance of getting extra ores:", "Увеличение шанса получения доп. руды:", "波:"},
        {"ADDITIONAL CHESTS", "ДОПОЛНИТЕЛЬНЫЕ ЯЩИКИ", "波:"},
        {"Increases the number of slots:", "Увеличение количества слотов:", "波:"},
        {"Level Up!", "Уровень повышен!", "波:"},
        {"Item Name", "Название", "波:"},
        {"Powder", "Порох", "波:"},
        {"Stone", "Камень", "波:"},
        {"Coal", "Уголь", "波:"},
        {"Wood", "Древесина", "波:"},
        {"Iron Ore", "Железная руда", "波:"},
        {"Copper Ore", "Медная руда", "波:"},
        {"Silver Ore", "Серебряная руда", "波:"},
        {"Gold Ore", "Золотая руда", "波:"},
        {"Iron Ingot", "Слиток Железа", "波:"},
        {"Copper Ingot", "Слиток Меди", "波:"},
        {"Gold Ingot", "Слиток Золота", "波:"},
        {"Silver Ingot", "Слиток Серебра", "波:"},
        {"Diamond", "Алмаз", "波:"},
        {"", "", "波:" },
        {" ", " ", "波:" },
        {"Restore 5 HP", "Восстановить 5 ОЗ", "波:"},
        {"Destroy 20% blocks", "Разрушить 20% блоков", "波:"},
        {"Get the higher result by updating the mining technology in the anvil panel:", "Улучшайте результат обновляя технологию добычи в панели наковальни:", "波:"}
    };


    public LanguageSelect ls;
    public LanguageSelect selectLanguage;

    /// <summary>
    /// Assigning ls directly changes the language without saving it and without telling listeners.
    /// This setter does both.
    /// </summary>
    public LanguageSelect languageSelect
    {
        get { return ls; }
        set
        {
            ls = value;
            SaveLoad.Instance.loadingData.levelData.languageSelect = (int)value;
            LangEvent.Invoke();
        }
    }

    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Runs after every Awake, so the saved language is applied once SaveLoad is in place, and
    /// LangEvent fires right away.
    /// </summary>
    void Start () {
        languageSelect =(LanguageSelect)SaveLoad.Instance.loadingData.levelData.languageSelect;
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            languageSelect = LanguageSelect.English;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            languageSelect = LanguageSelect.Русский;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            languageSelect = LanguageSelect.Chinese;
        }
    }

    /// <summary>
    /// Suits UI buttons that can only pass an int. An id outside 0 to 2 would give an enum value
    /// with no matching column.
    /// </summary>
    public void LanguageSelectButton(int languageId)
    {
        languageSelect = (LanguageSelect) languageId;
    }

    /// <summary>
    /// A linear scan that compares hash codes against column 0. The first matching row wins, and a
    /// key that is absent returns the literal "StringNotFound" rather than null.
    /// </summary>
    public string GetString(string thatString)
    {
        for (int i = 0; i < foreignStrings.GetLength(0); i++)
        {
            if (thatString.GetHashCode() == foreignStrings[i, 0].GetHashCode())
            {
                return foreignStrings[i, (int) languageSelect];
            }
        }
        return "StringNotFound";
    }
}
