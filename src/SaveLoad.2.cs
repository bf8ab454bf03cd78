using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Malee;
using System.Linq;
using System;

public class SaveLoad : MonoBehaviour 
{
    #region statics and typedata
    public static string DataFileName_Blocks = "PlayerProgress1.data";
    private AbilityType atype;

    private void LevelDataInit()
    {
        if (this.loadingData.levelData == null)
        {
            this.loadingData.levelData = new LevelData();

            this.loadingData.levelData.gold = 91914919;
            this.loadingData.levelData.waveLevel = 0;
            this.loadingData.levelData.playerLevel = 1;
            this.loadingData.levelData.ballsCount = 0;
            this.loadingData.levelData.highScore = 1;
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


        foreach (CraftD c in AbilitiesHolder.instance.craftDs)
        {
            AbilityData newAData = new AbilityData(c.abilityType);

            if (!this.loadingData.abilitiesData.Exists(data => data.idIndex == newAData.idIndex))
            {
                this.loadingData.abilitiesData.Add(newAData);
            }
        }

    }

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
        gameLoaded = false;

        if (Saver.FileExist(DataFileName_Blocks))
        {
           this.loadingData = (LoadingData)Saver.Load(DataFileName_Blocks);
            gameLoaded = true;
        }
        else
        {
            this.loadingData = new LoadingData();
        }

        this.LevelDataInit();
    }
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
        if (gameStarted)
        {
            if (BlockCreator.instance != null)
                BlockCreator.instance.SaveBlocks();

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
// Other
public class ScaleSinusoid : MonoBehaviour
{
    private Vector3 newScale;
    public Vector3 scaleVector;
    public float speed = 1.45f;
    private Vector3 startScale;
    public float offset = 0;


    // Use this for initialization
    void Start()
    {
        startScale = transform.localScale;
        newScale = transform.localScale + scaleVector;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.LerpUnclamped(startScale, newScale, Mathf.Sin(Time.time * speed + offset));
    }

}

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
public class Screenshoter : MonoBehaviour
{
    public string folderName;
    private int number = 0;

    // Update is called once per frame
    void Update()
    {

    }


}
[RequireComponent(typeof(AudioSource))]
public class SFX : MonoBehaviour
{
    AudioSource aSource;


    // Use this for initialization
    void Awake()
    {
        Init();
    }
    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (aSource == null)
        {
            aSource = this.GetComponent<AudioSource>();
            aSource.mute = !SoundManager.instance.sfxToggle.toggle; 
        }
}

    // Update is called once per frame
    void Update()
    {

    }
}

public class SlotMBFortune : SlotMB, ISwitchableSlot
{

}
#region Inventory
[RequireComponent(typeof(AudioSource))]

public class Backpack : MonoBehaviour
{
    #region Save and Load
    public bool givebonus= false;
    #endregion
    #region Inventory

    public GameObject slotsGroup;
    public GameObject slotSample;
    public GameObject blockedSlotsGroup;
    public GameObject blockedSlotSample;
    public List<DropD> dataBase;
    public GameObject firstSelector;
    public GameObject secondSelector;
    public Text hint;
    public Vector3 pos = new Vector3();

    private Vector3 openPos;
    private Vector3 closePos;
    public static bool isHidden = false;
    public Button inventoryButton;
    public BlinkSinusoidUI inventoryButtonRed;
    public static bool isFixed = false;

    Vector3 backPos;

    public static Backpack main;


    public List<SlotData> data;
    [HideInInspector] public AudioSource sfx;

    int outOfSpace;

    public bool giveBoost = false;

    public void GiveBonus()
    {
        for (int i = 0; i < dataBase.Count; i++)
        {
            this.AddItem(dataBase[i], 10, out outOfSpace);
        }
    }
    #endregion
    #region PublicFuncs
    /// <summary>
    /// ОО ВОТ ЭТО ДЛЯ ХВАТАНИЯ ИНВЕНТАРЯ мобилок
    /// </summary>

    public void ShowHideInventory()
    {
        if (isHidden == true)
        {
            this.Open();
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        transform.localPosition = closePos;
        isHidden = true;
    }

    public void Open()
    {
        transform.localPosition = openPos;
        isHidden = false;
        inventoryButtonRed.Stop();
    }

    public void SetFix(bool value)
    {
        if (value == true)
        {
            this.Fix();
        }
        else
        {
            this.Unfix();
        }
    }
    public void Fix()
    {
        isFixed = true;
        this.Open();
        this.inventoryButton.interactable = false;
    }

    public void Unfix()
    {
        isFixed = false;
        this.Close();
        this.inventoryButton.interactable = true;
    }
    #endregion
    public int xSize =7;
    public int ySize=5;
    public List<SlotMB> slots = new List<SlotMB>();
    public float zoffsetSlots = 1f;
    public DropD GetItemInDataBase(int ID)
    {
        for (int i = 0; i < dataBase.Count; i++)
        {
            if (dataBase[i].id == ID)
            {
                return dataBase[i];
            }
        }
        return null;


    }
    #region Unity

    void Start()
    {
        if (givebonus)
        {
            GiveBonus();
        }

    }

    private void Awake()
    {
        this.sfx = GetComponent<AudioSource>();


        main = this;
        this.openPos = this.transform.localPosition;
        this.closePos = this.openPos;
        this.closePos.y = 1600;
        tag = "BackPack";

        int i = 0;
        int j = 0;

        for (i = 0; i < ySize; i++)
        {
            for (int k = 0; k < xSize; k++)
            {
                j++;
                GameObject realSlot = Instantiate(slotSample, new Vector3(k, -i, zoffsetSlots), Quaternion.identity);
                GameObject blockedSlot = Instantiate(blockedSlotSample, new Vector3(k, -i, zoffsetSlots), Quaternion.identity);

                this.slots.Add(realSlot.GetComponent<SlotMB>());

                realSlot.GetComponent<SlotMB>().id = j;
                realSlot.transform.SetParent(slotsGroup.transform, false);
                blockedSlot.transform.SetParent(blockedSlotsGroup.transform, false);
                realSlot.transform.name = "InventorySlot" + j.ToString();


            }
        }

        var test = GameObject.FindObjectsOfType<SlotMB>();
        foreach (var item in test)
        {
            if (!slots.Contains(item))
            {
                this.slots.Add(item);
            }
        }

        SlotMB.MakeParent(firstSelector.transform, this.slots[0].gameObject.transform);
        SlotMB.MakeParent(secondSelector.transform, this.slots[0].gameObject.transform);

        if (giveBoost)
        {
            for (int l = 0; l < 3; l++)
            {
                this.AddItem(dataBase[l], 50, out outOfSpace);
            }

        }

    }

    public void LoadSlots()
    {
        this.data = SaveLoad.Instance.loadingData.slotData;

        if (this.data != null)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                for (int j = 0; j < data.Count; j++)
                {
                    if (data[j] != null)
                    {
                        if (slots[i].id == data[j].slotId)
                        {
                            slots[i].item.dropD = this.GetItemInDataBase(data[j].itemId);
                            slots[i].item.count = data[j].count;
                            if (slots[i].item.count > 0 && slots[i].item.dropD != null)
                            {
                                slots[i].item.UpdateItemVisual();
                                slots[i].item.TurnOn();
                            }
                        }
                    }

                }
                if (slots[i].item.count > 0)
                {
                    slots[i].item.UpdateItemVisual();
                    slots[i].item.TurnOn();
                }
            }
        }

    }
    // Additems
    public void AddItem(DropD addItem, int addCount, out int outOfSpace)
    {
        if (addItem.title == "Gold")
        {

            GoldCounter.Gold += addCount;
            outOfSpace = 0;
            return;

        }

        int _addCount = addCount;
        //search for items in backpack
        for (int i = 0; i < slots.Count; i++)
        {
            if (this.slots[i] is IStockable && this.slots[i].gameObject.activeInHierarchy)
            {
                ItemMB item = slots[i].item;
                if (item.dropD != null)
                {
                    if (item.dropD == addItem && item.count < item.dropD.maxStack) //and not full
                    {
                        if (_addCount <= item.dropD.maxStack - item.count)  // adding all,  check if enough space
                        {
                            item.count += _addCount;
                            _addCount = 0;

                            item.textGO.text = item.count.ToString();
                            outOfSpace = 0;
                            item.slot.UpdateItemAndSlot();
                            return;
                        }
                        else // adding part cos cannot fit all
                        {
                            _addCount -= (item.dropD.maxStack - item.count);
                            item.count = item.dropD.maxStack;
                            item.textGO.text = item.count.ToString();
                            item.slot.UpdateItemAndSlot();
                        }
                    }
                }

            }
        }

        //add to empty slots
        for (int i = 0; i < slots.Count; i++)
        {
            if (this.slots[i] is IStockable && this.slots[i].gameObject.activeInHierarchy)
            {
                ItemMB item = slots[i].item;
                if (item.dropD == null)
                {


                    item.dropD = addItem;

                    if (_addCount <= item.dropD.maxStack)  // adding all,  check if enough space
                    {
                        item.count = _addCount;
                        _addCount = 0;

                        item.textGO.text = item.count.ToString();
                        outOfSpace = 0;
                        ItemToItemMB(addItem, item);
                        item.slot.UpdateItemAndSlot();
                        return;
                    }
                    else
                    {
                        _addCount -= item.dropD.maxStack;
                        item.count = item.dropD.maxStack;
                        item.textGO.text = item.count.ToString();
                        ItemToItemMB(addItem, item);
                        item.slot.UpdateItemAndSlot();
                    }
                }
            }

        }



        this.InventoryIsFull();

        outOfSpace = _addCount;
    }

    private void ItemToItemMB(DropD item, ItemMB itemMB)
    {
        itemMB.textGO.gameObject.SetActive(true);
        itemMB.imageGO.gameObject.SetActive(true);
        itemMB.dropD = item;
        itemMB.UpdateItemVisual();

    }

    private void RemoveItem(DropD RemoveItem)
    {
        //search for same items in backpack
        for (int i = 0; i < (xSize * ySize); i++)
        {
            ItemMB item = slots[i].item;
            if (item.dropD != null && item.dropD.id == RemoveItem.id && item.count > 0)
            {
                item.count--;
                item.textGO.text = item.count.ToString();
                if (item.count == 0)
                {
                    item.textGO.gameObject.SetActive(false);
                    item.imageGO.gameObject.SetActive(false);
                    item.dropD = null;
                }
                return;
            }
            else
                this.NotEnoughResources();
        }
    }

    public void SepareteSlot()
    {
        ItemMB itemMB = (firstSelector.transform.parent).GetComponentInChildren<ItemMB>();
        if (itemMB.dropD != null)
        {
            DropD item = GetItemInDataBase(itemMB.dropD.id);
            if (firstSelector.transform.parent == secondSelector.transform.parent)
            {
                if (itemMB.count > 1)
                {
                    for (int i = 0; i < slots.Count; i++)
                    {
                        ItemMB emptyItem = slots[i].item;
                        if (emptyItem.count == 0 && slots[i].gameObject.activeSelf)
                            if (slots[i].GetType() == typeof(SlotMBInventory))
                            {
                                int steps = itemMB.count / 2;
                                for (int j = 0; j < steps; j++)
                                {
                                    itemMB.count--;
                                }
                                itemMB.textGO.text = itemMB.count.ToString();

                                for (int j = 0; j < steps; j++)
                                {
                                    emptyItem.count++;
                                }
                                emptyItem.textGO.text = emptyItem.count.ToString();

                                this.ItemToItemMB(item, emptyItem);

                                itemMB.slot.UpdateItemAndSlot();
                                emptyItem.slot.UpdateItemAndSlot();



                                return;
                            }

                    }
                }
            }

        }
    }

    public void InventoryIsFull()
    {
        this.inventoryButtonRed.StartBlink();
    }

    public void NotEnoughResources()
    {
    }
    public void PreSaveSlots()
    {
        List<SlotData> slotData = new List<SlotData>();
        int nullCount = 0;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].item.dropD != null)
            {
                slotData.Add(new SlotData(slots[i].id, slots[i].item.dropD.id, slots[i].item.count));
            }
            else
            {
                slotData.Add(new SlotData(0, 0, 0));
                nullCount++;
            }
        }

        SaveLoad.Instance.loadingData.slotData = slotData;
    }

    private void Update()
    {

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha1))
        {
            this.AddItem(dataBase[0], 1, out this.outOfSpace);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha2))
        {
            this.AddItem(dataBase[1], 1, out this.outOfSpace);
        }
        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha3))
        {
            this.AddItem(dataBase[2], 1, out this.outOfSpace);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Q))
        {
            this.RemoveItem(dataBase[0]);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.W))
        {
            this.RemoveItem(dataBase[1]);
        }

        if (Input.GetKey(KeyCode.E))
        {
        }

        if (Game.instance.isTesting)
        {
            if (Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                this.GiveBonus();
            }
        }
    }

    #endregion


}

#endregion
#region Items 

/// <summary>
/// Базовый класс элемента. будет применен к итемам на слоте и инвентаре. его можно будет вытягивать в перетаскивании. этот класс не для обработки, он будет посылать запросы в слоту MB.
/// </summary>
public class ItemMB : MonoBehaviour
{
    public int count;
    public SlotMB slot;

    public Text textGO;
    public Image imageGO;

    public DropD dropD;

    public void Awake()
    {
    }

    public void UpdateItemVisual()
    {
        if (dropD != null)
        {
            this.textGO.text = count.ToString();
            imageGO.sprite = this.dropD.sprite;
        }
    }

    public void PutNullDropD()
    {
        this.dropD = null;
        this.count = 0;
        TurnOff();
    }

    public void TurnOn()
    {
        textGO.gameObject.SetActive(true);
        imageGO.gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        textGO.gameObject.SetActive(false);
        imageGO.gameObject.SetActive(false);
    }
}

public class ItemTrash : MonoBehaviour
{
    public ItemMB item;
    Vector3 startScale;
    void Awake()
    {
        item = this.GetComponent<ItemMB>();
        transform.localScale = Vector3.one;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.localScale -= Time.deltaTime * Vector3.one * 0.5f;

        if (this.transform.localScale.x <= 0)
        {

            transform.localScale = Vector3.one;
            item.dropD = null;
            item.count = 0;
            item.imageGO.gameObject.SetActive(false);
            item.textGO.gameObject.SetActive(false);
            item.slot.SaveSlot();
            Destroy(this);
        }
    }
}

#endregion
#region Slots
public interface ISwitchableSlot { }
public interface IStockable { }
public interface IBlockDrop { }

[Serializable]
public class SlotData
{
    public int count;
    public int slotId;
    public int itemId;

    public SlotData()
    {
        this.slotId = 0;
        this.itemId = 0;
        this.count = 0;
    }

    public SlotData(int slotId, int itemId, int count)
    {
        this.slotId = slotId;
        this.itemId = itemId;
        this.count = count;
    }
}

/// <summary>
/// Класс обработки слота (то что прикрепляется к объекту типа слота) изначальных ресурсов.
/// Данный класс отвечает сразу за всю механику перетаскивания
/// здесь же происходят сохранения слота и итема. тут же обработка абстрактного события.
/// </summary>
public class SlotMB : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IPointerClickHandler
{

    public static UnityEvent EndDragEvent = new UnityEvent();
    public ItemMB item;
    public int id;



    ItemMB first
    {
        get
        {
            return Backpack.main.firstSelector.transform.parent.GetComponentInChildren<ItemMB>();
        }
    }
    ItemMB second { get { return Backpack.main.secondSelector.transform.parent.GetComponentInChildren<ItemMB>(); } }

    #region BaseFuncs
    public static SlotData GetLoadDataById(int slotId)
    {
        if (!SaveLoad.Instance.loadingData.slotData.Exists(item => item.slotId == slotId))
        {
            SaveLoad.Instance.loadingData.slotData.Add(new SlotData(slotId, 0, 0));
        }
        return SaveLoad.Instance.loadingData.slotData.Find(item => item.slotId == slotId);
    }

    public void LoadSlot()
    {
        SlotData loadedData = GetLoadDataById(id);
        item.dropD = Backpack.main.GetItemInDataBase(loadedData.itemId);
        item.count = GetLoadDataById(this.id).count;
        if (item.count > 0 && item.dropD != null)
        {
            item.TurnOn();
        }
        item.UpdateItemVisual();
    }
    public void SaveSlot()
    {

        if (SlotMB.GetLoadDataById(this.id) != null)
        {
            if (item.dropD == null)
            {
                SlotMB.GetLoadDataById(this.id).count = 0;
                SlotMB.GetLoadDataById(this.id).itemId = -1;
            }
            else
            {
                SlotMB.GetLoadDataById(this.id).count = item.count;
                SlotMB.GetLoadDataById(this.id).itemId = item.dropD.id;
            }


        }
    }

    #endregion

    public virtual void Awake()
    {
        item = this.gameObject.transform.GetComponentInChildren<ItemMB>();
        item.slot = this;
    }

    public virtual void Start()
    {
        if (!Backpack.main.slots.Contains(this))
        {
            Backpack.main.slots.Add(this);
        }

        if (this.id == 0)
        {
            print("WARNING SLOT ID =0");
        }
        this.LoadSlot();
    }

    public virtual void UpdateItemAndSlot()
    {
        item = this.gameObject.transform.GetComponentInChildren<ItemMB>();
        if (item != null)
        {
            item.slot = this;
        }
        SaveSlot();


    }

    public virtual void OnDrop(PointerEventData eventData)
    {


    }


    #region DragFuncs

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        SoundManager.instance.PlaySound(SoundManager.SoundTheme.slotTake, SoundManager.SoundTheme.BackPackSlotVolume);
        if (item.count > 0)
        {
            Backpack.main.firstSelector.SetActive(true);

            MakeParent(Backpack.main.firstSelector.transform, transform);
            ItemChaser.instance.gameObject.SetActive(true);
            item.imageGO.color = new Color(1f, 1f, 1f, 0.5f);
            item.textGO.color = new Color(1f, 1f, 1f, 0.5f);

            Backpack.main.hint.text = item.dropD.title;
            Backpack.main.hint.GetComponent<ForeignTextUI>().UpdateText();


        }


    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        foreach (GameObject go in eventData.hovered)
        {
            if (go.GetComponent<SlotMB>() != null && item.count > 0)
            {
                if (!(go.GetComponent<SlotMB>() is IBlockDrop))
                    MakeParent(Backpack.main.secondSelector.transform, go.transform);
            }
        }

        if (item.count > 0)
        {
            ItemChaser.instance.itemMB.textGO.text = item.count.ToString();
            ItemChaser.instance.itemMB.imageGO.sprite = item.imageGO.sprite;
            ItemChaser.instance.gameObject.transform.position = new Vector3(Mouse.MouseWorldPos().x, Mouse.MouseWorldPos().y, 0);
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        SoundManager.instance.PlaySound(SoundManager.SoundTheme.slotDrop, SoundManager.SoundTheme.BackPackSlotVolume);
        item.imageGO.color = new Color(1f, 1f, 1f, 1f);
        item.textGO.color = new Color(1f, 1f, 1f, 1f);
        ItemChaser.instance.gameObject.SetActive(false);

        MakeParent(item.transform, transform);

        SlotMB.EndDragEvent.Invoke();

        if (item.count > 0)
        {
            if (Backpack.main.firstSelector.transform.parent != Backpack.main.secondSelector.transform.parent)
            {
                //Filter 1. Craft and swtich. not need count restrictions
                if (second.slot.GetComponent<SlotMBCraft>() != null)
                {
                    if (first.dropD == second.dropD)
                    {
                        AddItemsForCraft(first, second);
                        second.slot.GetComponent<SlotMBCraft>().UpdateItemAndSlot();
                    }

                    ParentSelectors(true);
                    return;
                }
                else if ((first.dropD != second.dropD || second.count == second.dropD.maxStack) && (second.slot.GetComponent<ISwitchableSlot>() != null))
                {
                    SwitchItems(first, second);
                    ParentSelectors();
                    return;
                }
                //Filter 2. Trash. not need count restrictions
                else if (second.slot.GetComponent<SlotMBTrash>() != null)
                {
                    second.TurnOn();
                    second.count = first.count;
                    second.dropD = first.dropD;
                    second.UpdateItemVisual();

                    first.PutNullDropD();
                    first.slot.UpdateItemAndSlot();
                    second.slot.UpdateItemAndSlot();
                    second.gameObject.AddComponent<ItemTrash>();
                    ParentSelectors();
                    return;
                }
                else if (first.dropD == second.dropD && second.dropD != null && (second.count < second.dropD.maxStack))
                {
                    AddItems(first, second);
                    ParentSelectors();
                    print("Adding");
                }
            }
        }
    }

    public void ParentSelectors()
    {
        MakeParent(Backpack.main.firstSelector.transform, Backpack.main.secondSelector.transform.parent);
        Backpack.main.secondSelector.transform.SetAsLastSibling();
    }

    public void ParentSelectors(bool reverted)
    {
        MakeParent(Backpack.main.secondSelector.transform, Backpack.main.firstSelector.transform.parent);
        Backpack.main.secondSelector.transform.SetAsLastSibling();
    }

    public void ScaleItemWhileDrag()
    {

    }

    public virtual void SwitchItems(ItemMB first, ItemMB second)
    {
        MakeParent(first.transform, Backpack.main.secondSelector.transform.parent);
        MakeParent(second.transform, Backpack.main.firstSelector.transform.parent);

        Backpack.main.firstSelector.transform.parent.GetComponent<SlotMB>().UpdateItemAndSlot();
        Backpack.main.secondSelector.transform.parent.GetComponent<SlotMB>().UpdateItemAndSlot();
    }

    public virtual void AddItems(ItemMB firstItem, ItemMB secondItem)
    {
        for (int i = secondItem.count; i < (secondItem.dropD.maxStack); i++)
        {
            if (firstItem.count > 0)
            {
                firstItem.count--;
                secondItem.count++;
                firstItem.textGO.text = firstItem.count.ToString();
                secondItem.textGO.text = secondItem.count.ToString();

                if (firstItem.count == 0)
                {
                    firstItem.dropD = null;
                    firstItem.imageGO.gameObject.SetActive(false);
                    firstItem.textGO.gameObject.SetActive(false);
                }

                firstItem.slot.UpdateItemAndSlot();
                secondItem.slot.UpdateItemAndSlot();
            }
        }
    }

    public virtual void AddItemsForCraft(ItemMB firstItem, ItemMB secondItem)
    {
        SlotMBCraft slotMBCraft = secondItem.slot.gameObject.GetComponent<SlotMBCraft>();

        for (int i = secondItem.count; i < (slotMBCraft.countForCraft); i++)
        {
            if (firstItem.count > 0)
            {
                firstItem.count--;
                secondItem.count++;
                firstItem.textGO.text = firstItem.count.ToString();

                slotMBCraft.item.UpdateItemVisual();
                slotMBCraft.CheckIfDone();

                if (firstItem.count == 0)
                {
                    firstItem.dropD = null;
                    firstItem.imageGO.gameObject.SetActive(false);
                    firstItem.textGO.gameObject.SetActive(false);
                }

            }
        }
        firstItem.slot.UpdateItemAndSlot();
        secondItem.slot.UpdateItemAndSlot();
    }

    #endregion

    public static void MakeParent(Transform transformInput, Transform parentTransform)
    {
        transformInput.SetParent(parentTransform);
        transformInput.position = parentTransform.position;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (item.count > 0)
        {
            MakeParent(Backpack.main.firstSelector.transform, transform);
            MakeParent(Backpack.main.secondSelector.transform, transform);
            Backpack.main.hint.text = item.dropD.title;
            Backpack.main.hint.GetComponent<ForeignTextUI>().UpdateText();
        }
        else
        {
            Backpack.main.hint.text = string.Empty;
        }


    }

}
#endregion
