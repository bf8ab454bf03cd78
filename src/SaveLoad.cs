/*
 * Keeps game progress in one binary file under the persistent data path. A single SaveLoad
 * survives scene loads. On Start it loads the file or starts empty, and LevelDataInit then fills
 * missing parts with defaults and adds an entry for each ability type that lacks one. Saving
 * happens on quit, on focus loss, on pause, and on a timer whose tick raises timeToSave so that
 * the next Update writes. Save first has BlockCreator and Turret copy their state into
 * loadingData, and Saver does the file work with BinaryFormatter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLoad : MonoBehaviour 
{
    #region statics and typedata
    /// <summary>
    /// The one file name used for load, save and delete.
    /// </summary>
    public static string DataFileName_Blocks = "PlayerProgress1.data";
    private AbilityType atype;

    private void LevelDataInit()
    {
        // Defaults are created only when level data is absent, so loaded values are kept. A new
        // player starts at level 1, wave 0, with the turret at (4,0,0).
        if (this.loadingData.levelData == null)
        {
            this.loadingData.levelData = new LevelData();

            this.loadingData.levelData.gold = 91914919;
            this.loadingData.levelData.waveLevel = 0;
            this.loadingData.levelData.playerLevel = 1;
            this.loadingData.levelData.ballsCount = 0;
            this.loadingData.levelData.highScore = 1;
            // Needs AbilitiesHolder.instance to exist before loading.
            this.loadingData.levelData.hp = AbilitiesHolder.instance.GetStartingValue(AbilityType.maximumHp);
            this.loadingData.levelData.playerPos = new Vector3Serializer();
            this.loadingData.levelData.playerPos.Fill(new Vector3(4,0,0));
            this.loadingData.levelData.languageSelect = 0;
            this.loadingData.levelData.soundSfxMusic = true;
            this.loadingData.levelData.isShooting = true;

        }

        // init slotData
        if (this.loadingData.slotData == null)
        {
            this.loadingData.slotData = new List<SlotData>();
        }

        // init toggles
        if (this.loadingData.toggleData == null)
        {
            this.loadingData.toggleData = new List<ToggleData>();
        }

        if (this.loadingData.abilitiesData == null)
        {
            this.loadingData.abilitiesData = new List<AbilityData>();

        }


        // Entries are matched by idIndex, so saved levels are kept and only ability types absent
        // from the save are appended at level -1.
        foreach (CraftD c in AbilitiesHolder.instance.craftDs)
        {
            AbilityData newAData = new AbilityData(c.abilityType);

            if (!this.loadingData.abilitiesData.Exists(data => data.idIndex == newAData.idIndex))
            {
                this.loadingData.abilitiesData.Add(newAData);
            }
        }

    }

    /// <summary>
    /// Deleting the file first makes LoadGame fall back to fresh defaults before the Loading scene
    /// is reloaded.
    /// </summary>
    public void RestartProgress()
    {
        Saver.DeleteFile(DataFileName_Blocks);
        this.loadingData = new LoadingData();
        this.LoadGame();
        SceneManager.LoadScene("Loading");
    }
    #endregion
    #region Saver and Loader
    private void LoadGame()
    {
        // gameLoaded reports whether the data came from disk rather than from defaults.
        gameLoaded = false;

        if (Saver.FileExist(DataFileName_Blocks))
        {
           // The cast expects the file to hold a LoadingData, and any deserialisation error
           // propagates to the caller.
           this.loadingData = (LoadingData)Saver.Load(DataFileName_Blocks);
            gameLoaded = true;
        }
        else
        {
            this.loadingData = new LoadingData();
        }

        this.LevelDataInit();
    }
    /// <summary>
    /// Called every frame, this writes at most once per timer tick.
    /// </summary>
    public void AutoSave()
    {
        if (this.timeToSave)
        {
            Save();
            this.timeToSave = false;
        }
    }
    public void AutoSaveCheck()
    {
        this.timeToSave = true;
    }
    #endregion
    #region Unity

    // Use this for initialization
    void Awake()
    {
        print(Application.persistentDataPath);
        // The first instance is kept, and any duplicate, such as one from a reloaded scene,
        // destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }



        DontDestroyOnLoad(gameObject);

    }

    void Start()
    {
        LoadGame();
        // The first flag is raised after autoSaveTimer seconds (90), and then every 90 seconds.
        InvokeRepeating("AutoSaveCheck", autoSaveTimer, autoSaveTimer);
    }

    void Update()
    {
        AutoSave();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void OnApplicationFocus(bool focus)
    {
        // Losing focus and pausing both trigger a save, in addition to quitting.
        if (focus == false)
            Save();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            Save();
    }
    #endregion
    #region Other
    public void Save()
    {
        // Nothing in this class sets gameStarted, so Save writes nothing until another part of the
        // game sets it.
        if (gameStarted)
        {
            if (BlockCreator.instance != null)
                BlockCreator.instance.SaveBlocks();

            // Turret.instance must exist when a save runs.
            Turret.instance.Save();

            if (this.loadingData != null)
            {
                Saver.Save(SaveLoad.DataFileName_Blocks, this.loadingData);
            }
        }

    }
    public static SaveLoad Instance;
    public LoadingData loadingData;
    public static bool gameLoaded;
    public static bool gameStarted;
    private bool timeToSave = false;
    private float autoSaveTimer = 1.5f * 60;



    #endregion
    /// <summary>
    /// Linear search that skips null entries and returns the first slot with a matching slotId, or
    /// null.
    /// </summary>
    public SlotData GetSlotDataByID(int id)
    {
        for (int i = 0; i < loadingData.slotData.Count; i++)
        {
            if (loadingData.slotData[i] != null && loadingData.slotData[i].slotId == id)
            {
                return loadingData.slotData[i];
            }
        }

        return null;
    }
}

public static class Saver
{


    //Создаем функцию сохранения
    public static void Save(string fileName, object blocksDataToSave)
    {
        // File.Create replaces any existing file with the same name.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        // Путь хранения и непосредственно создание файла на диске
        using System.IO.FileStream file = System.IO.File.Create(Application.persistentDataPath + "/" + fileName);

        // Запись отредактированного файла на диск
        binary.Serialize(file, blocksDataToSave);

        //Закрытие файла (для отмены его редактирования) 
        file.Close();
    }
    //Создаем функцию загрузки
    public static object Load(string _fileName)
    {
        // Returns null when the file does not exist.
        if (FileExist(_fileName))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            //Открываем файл с указанным именем 
            using System.IO.FileStream file = System.IO.File.Open(Application.persistentDataPath + "/" + _fileName, System.IO.FileMode.Open);

            object data = binary.Deserialize(file);

            file.Close();//Закрываем файл 

            return data;
        }
        else
            return null;
    }

    /// <summary>
    /// All four methods build the path as persistentDataPath + "/" + fileName.
    /// </summary>
    public static bool FileExist(string _fileName)
    {
        //Проверка наличия файла на диске по файловому пути -  File.Exists(path)
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + _fileName))
            return true;
        else
            return false;
    }

    public static void DeleteFile(string _fileName)
    {
        if (FileExist(_fileName))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/" + _fileName);
        }
    }
}
