// The two scenes of the game, built from the game's real classes as the Unity scene files would hold them:
// every public field and listener that the scripts read is wired here. Objects are made in an order in which
// each Awake finds what it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.U2D;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Host.Boot starts "Loading" by this name; "Main" is built when the game loads it.
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("Main", BuildMain);
    }

    // ---- small builders ----
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
    {
        // SetParent keeps the local values, so x, y and z are relative to the parent. Layers used
        // below: 5 for the playground, 10 for walls, floor and breakables, and 12 for power-ups.
        var go = new GameObject(name) { layer = layer };
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        // Host.Screen hides off-canvas objects only when they have a RectTransform, so this is
        // what makes an object count as UI there.
        go.AddComponent<RectTransform>();
        return go;
    }

    static Text Label(string name, Transform parent, string text, bool translated = false)
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        // ForeignTextUI is added only to texts marked for translation.
        if (translated) t.gameObject.AddComponent<ForeignTextUI>();
        return t;
    }

    static Image Picture(string name, Transform parent, string sprite = null)
    {
        Image i = Ui(name, parent).AddComponent<Image>();
        // With no sprite name given, the lowercased object name is used.
        i.sprite = Content.Art(sprite ?? name.ToLower());
        return i;
    }

    static Button Press(string name, Transform parent, UnityAction onClick, string label = null, bool translated = true)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>().sprite = Content.Art(name.ToLower());
        Button b = go.AddComponent<Button>();
        // The given action is added before the button sound, so it runs first. Labels are
        // translated unless the caller passes false.
        if (onClick != null) b.onClick.AddListener(onClick);
        b.onClick.AddListener(() => SoundManager.instance.ButtonSound());
        if (label != null) Label(name + "Label", go.transform, label, translated);
        return b;
    }

    static Toggle Switch(string name, Transform parent, bool on, string label = null)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        Toggle t = go.AddComponent<Toggle>();
        // Callers add their listeners after this, so setting the starting value reaches none of
        // them.
        t.isOn = on;
        if (label != null) Label(name + "Label", go.transform, label, true);
        return t;
    }

    static T Blink<T>(T c) where T : Component
    {
        // HPBar, Backpack and BlockCreator later take this BlinkSinusoidUI through GetComponent.
        c.gameObject.AddComponent<BlinkSinusoidUI>().endColor = Color.red;
        return c;
    }

    static SpriteRenderer Sprite(GameObject go, string sprite)
    {
        SpriteRenderer r = go.AddComponent<SpriteRenderer>();
        r.sprite = Content.Art(sprite);
        return r;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// The object is made inactive before it is handed to Engine.Prefab. Callers then add their
    /// components to the object it returns.
    /// </summary>
    static GameObject Prefab(string name) { GameObject go = Obj(name); go.SetActive(false); return Engine.Prefab(go); }

    /// <summary>
    /// An existing AudioSource is reused, so calling this twice on one object adds only one.
    /// </summary>
    static AudioSource Audio(GameObject go) => go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();

    static GameObject Vfx(string name, bool withScript = true)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ParticleSystem>();
        Audio(go);
        // Each VFX gets one blank clip named after the effect with "Sound" appended.
        if (withScript) go.AddComponent<VFX>().clips = new[] { Content.Clip(name + "Sound") };
        return go;
    }

    // A slot with its item: the item holds a count text and an icon, both hidden while empty.
    static T Slot<T>(string name, Transform parent, int id) where T : SlotMB
    {
        GameObject slot = Ui(name, parent);
        slot.AddComponent<Image>().sprite = Content.Art("slot");
        // The id identifies the slot; the ids used here are 101 to 103 for the smelter and 200 for
        // the trash.
        T s = slot.AddComponent<T>();
        s.id = id;
        Item(slot.transform);
        return s;
    }

    static ItemMB Item(Transform parent)
    {
        ItemMB item = Ui("Item", parent).AddComponent<ItemMB>();
        item.textGO = Label("Count", item.transform, "0");
        item.imageGO = Picture("Icon", item.transform, "empty");
        // Both start hidden, matching an empty slot.
        item.textGO.gameObject.SetActive(false);
        item.imageGO.gameObject.SetActive(false);
        return item;
    }

    // ---- Loading ----
    static void BuildLoading()
    {
        // SaveLoad and AbilitiesHolder come before the Loader. AbilitiesHolder gets its own list
        // holding the same CraftD objects.
        Obj("SaveLoad").AddComponent<SaveLoad>().loadingData = new LoadingData();
        Obj("AbilitiesHolder").AddComponent<AbilitiesHolder>().craftDs = Content.Crafts.ToList();
        GameObject canvas = Ui("LoadingCanvas", null);
        Label("LoadingTitle", canvas.transform, "Loading...");
        // Host.Screen prints this scrollbar's size as the loading progress.
        Scrollbar bar = Ui("LoadingBar", canvas.transform).AddComponent<Scrollbar>();
        Obj("Loader").AddComponent<Loader>().slider = bar;
    }

    // ---- Main ----
    static void BuildMain()
    {
        // Engine-level services first: atlases, camera, events, game, language, sound.
        AtlasManager atlas = Obj("AtlasManager").AddComponent<AtlasManager>();
        // The Boy's SpritePicker is given the Player atlas further down.
        atlas.dropAndBlocks = new SpriteAtlas { name = "DropAndBlocks" };
        atlas.player = new SpriteAtlas { name = "Player" };
        atlas.gui = new SpriteAtlas { name = "Gui" };

        GameObject cam = Obj("MainCamera", null, 4, 3.5f, -10);
        // The tag is what lets Camera.main find this camera, which Host.SetMouse uses. Size 8
        // shows 16 world units vertically, centred at (4, 3.5).
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 8;
        GameObject uiCam = Obj("UICamera", null, 4, 3.5f, -20);
        uiCam.AddComponent<Camera>();
        uiCam.AddComponent<OtherCameras>();

        Obj("EventManager").AddComponent<EventManager>();
        Obj("LevelManager").AddComponent<LevelManager>();
        Obj("Language").AddComponent<Language>();

        GameObject soundGo = Obj("SoundManager");
        // The AudioSource is added before SoundManager, so it exists when SoundManager's Awake
        // runs.
        Audio(soundGo);
        SoundManager sound = soundGo.AddComponent<SoundManager>();
        sound.soundTheme = Content.Sounds;
        sound.musicToggle = new ToggleData();
        sound.sfxToggle = new ToggleData();
        GameObject music = Obj("Music", soundGo.transform);
        // One AudioSource is shared by SoundManager.Music and BackgroundSound, and Host.Screen
        // reports its clip as the playing music.
        sound.Music = Audio(music);
        music.AddComponent<BackgroundSound>().audioSource = sound.Music;
        MusicManager musicManager = Obj("MusicManager").AddComponent<MusicManager>();
        musicManager.musics = Content.Music;

        GameObject canvas = Ui("Canvas", null);
        // The canvas is sized to the screen in pixels.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        Transform ui = canvas.transform;

        // Game and its Play Games panel live in the options panel.
        GameObject options = Ui("OptionsPanel", ui);
        Label("OptionsTitle", options.transform, "OPTIONS", true);
        GameObject gameGo = Obj("Game");
        Game game = gameGo.AddComponent<Game>();
        // Game is made here so the option buttons below can bind its handlers.
        game.isTesting = true;
        game.googlePlayButton = Press("ConnectButton", options.transform, game.OnConnectClick).gameObject;
        game.googlePlayPanel = Ui("GooglePlayPanel", options.transform);
        game.googlePlayPanel.SetActive(false);
        Press("LeaderboardButton", game.googlePlayPanel.transform, game.OnLeaderboardClick);
        Press("AchievementsButton", game.googlePlayPanel.transform, game.OnAchievementClick);
        game.leader = Label("LeaderLabel", game.googlePlayPanel.transform, "");

        for (int i = 0; i < 3; i++)
        {
            // A fresh copy for each pass, so the three buttons pass 0, 1 and 2 rather than the
            // loop's final value.
            int id = i;
            Press("LanguageButton" + (i + 1), options.transform, () => Language.instance.LanguageSelectButton(id));
        }
        Toggle sfx = Switch("SfxToggle", options.transform, true, "SOUND");
        sfx.gameObject.AddComponent<ToggleButtonSaver>().toggleData = new ToggleData { ID = "SFX" };
        Toggle musicToggle = Switch("MusicToggle", options.transform, true, "MUSIC");
        musicToggle.gameObject.AddComponent<ToggleButtonSaver>().toggleData = new ToggleData { ID = "MUSIC" };
        // Besides saving under "MUSIC", every change of this toggle calls MusicTurnOnOff.
        musicToggle.onValueChanged.AddListener(_ => musicManager.MusicTurnOnOff());

        // Top panel: score, gold, level, options, and the hidden test-panel button.
        GameObject top = Ui("TopPanel", ui, 0, 900);
        Label("WaveTitle", top.transform, "Wave:", true);
        Label("ScoreText", top.transform, "0").gameObject.AddComponent<ScoreText>();
        Label("GoldText", top.transform, "0").gameObject.AddComponent<GoldCounter>();
        Label("LevelText", top.transform, "1").gameObject.AddComponent<LevelCounter>();
        Press("OptionsButton", top.transform, () => options.SetActive(true));
        // Its backpack listener is added after the Backpack exists, further down.
        Toggle mining = Switch("MiningToggle", top.transform, true);

        // Cleaner, its FPS display and its test panel.
        GameObject cleanerGo = Obj("Cleaner");
        Cleaner cleaner = cleanerGo.AddComponent<Cleaner>();
        // The FPS display is present but disabled.
        cleanerGo.AddComponent<FPSDisplay>().enabled = false;
        cleaner.testingPanel = Ui("TestingPanel", ui);
        cleaner.testingPanel.SetActive(false);
        // Auto waves start off; each change calls NextWaveing.
        Switch("AutoWavesToggle", cleaner.testingPanel.transform, false).onValueChanged.AddListener(cleaner.NextWaveing);
        Press("CleanButton", cleaner.testingPanel.transform, cleaner.Clean);
        Press("TestButton", top.transform, cleaner.OpenTestPanel);

        // Bottom panel: HP bar, HP score, bullets, next wave.
        GameObject bottom = Ui("BottomPanel", ui, 0, -900);
        // Made without a parent so HPBar can be given its blinker now; it moves into RightPanel
        // once that panel exists.
        Button refill = Blink(Press("RefillAdButton", null, null, "Restore 5 HP"));
        refill.gameObject.AddComponent<UnityAdsButtonRefill>();
        HPBar hpBar = Picture("HPBar", bottom.transform, "hpbar").gameObject.AddComponent<HPBar>();
        // Host.Screen prints this width as the HP bar's fill.
        hpBar.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 40);
        hpBar.text = Label("HPText", bottom.transform, "0");
        hpBar.gradient = new Gradient();
        // Red at 0, green at 1, fully opaque at both ends.
        hpBar.gradient.SetKeys(new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        hpBar.blinkRefillButton = refill.GetComponent<BlinkSinusoidUI>();
        hpBar.gameObject.AddComponent<RedBlinkUI>();
        Label("BulletCounter", bottom.transform, "0/0").gameObject.AddComponent<BulletCounter>();
        GameObject botPanel = Ui("BotPanel", bottom.transform);

        // The world: turret platform and protections, turret, walls, floor, playground.
        GameObject platform = Obj("TurretPlatform", null, 4, 0.5f, 1);
        platform.AddComponent<Animation>().clip = new AnimationClip { name = "Protection" };
        platform.AddComponent<MeshRenderer>();
        platform.AddComponent<RedBlinkMaterial>();
        TurretPlatform turretPlatform = platform.AddComponent<TurretPlatform>();
        turretPlatform.vfxDestroy = Vfx("ProtectionVFX");
        turretPlatform.protectionGroup = Obj("Protections", platform.transform).transform;
        for (int i = 0; i < 10; i++)
        {
            // Ten holders spaced 0.8 apart, from x -3.6 for the first to 3.6 for the tenth,
            // relative to the platform.
            GameObject holder = Obj("ProtectionHolder" + (i + 1), turretPlatform.protectionGroup, i * 0.8f - 3.6f);
            Sprite(Obj("Protection" + (i + 1), holder.transform), "protection").gameObject.AddComponent<TurretProtection>();
        }

        GameObject turretGo = Obj("Turret", null, 4, 0, 0);
        // The turret's own AudioSource carries the theme's Shot clip.
        Audio(turretGo).clip = Content.Sounds.Shot;
        Turret turret = turretGo.AddComponent<Turret>();
        turret.sphereBullets = new List<GameObject>();
        turret.bulletBalls = new List<BulletBall>();
        turret.gun = Obj("Gun", turretGo.transform, 0, 0.2f);
        Sprite(turret.gun, "gun").gameObject.AddComponent<SpriteFixedSize>().targetHeight = 1;
        // A root object, not a child of the turret, so it doesn't move with it.
        turret.nextPosObj = Obj("NextPosition", null, 4, 0, 0.5f);
        Sprite(turret.nextPosObj, "nextpos");
        turret.nextPosObj.AddComponent<Rotate>().rotateVector = new Vector3(0, 0, 2);
        turret.ballSprite = Content.Art("ball");
        turret.ballSpriteCriticalStrike = Content.Art("ballcritical");
        // The laser module is a child of the gun and starts inactive. DisableOnEnable is given a
        // time of 0.5.
        turret.lazerGO = Obj("LaserModule", turret.gun.transform);
        turret.lazerGO.AddComponent<LaserRayElement>();
        turret.lazerGO.AddComponent<DisableOnEnable>().time = 0.5f;
        turret.lazerGO.AddComponent<Animation>().clip = new AnimationClip { name = "Laser" };
        turret.lazerGO.AddComponent<PlayAnimationOnEnable>();
        turret.lazerGO.SetActive(false);
        turret.sphereBulletSample = BallPrefab();
        // Sits at z -0.1, slightly in front of the turret.
        GameObject aim = Obj("LaserAim", turretGo.transform, 0, 0, -0.1f);
        aim.AddComponent<LaserAim>();
        GameObject boy = Obj("Boy", turretGo.transform, -0.6f, 0);
        Sprite(boy, "boy").gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Aim", length = 0.5f };
        boy.AddComponent<BoyAnimatin>();
        boy.AddComponent<SpritePicker>().atlas = atlas.player;

        // Walls 1 unit thick at x 0 and 8, with a ceiling at y 9.5, enclose an inner field from x
        // 0.5 to 7.5.
        Wall("LeftWall", 0, 4.5f, 1, 11);
        Wall("RightWall", 8, 4.5f, 1, 11);
        Wall("Ceiling", 4, 9.5f, 9, 1);
        // The floor is also on layer 10, 20 units wide at y -3, and has a Rigidbody2D.
        GameObject floor = Obj("Floor", null, 4, -3, 0, 10);
        Box(floor, 20, 1);
        floor.AddComponent<Rigidbody2D>();
        floor.AddComponent<Test1>();

        GameObject playground = Obj("Playground", null, 4, 4, 0, 5);
        Sprite(playground, "playground");
        // As a trigger, the box covers x 0.5 to 7.5 and y -1 to 9, matching the space inside the
        // walls.
        Box(playground, 7, 10, true);
        playground.AddComponent<Playground>();
        playground.AddComponent<RaycasterTest>();

        // Road and clouds sit at z 5, behind the play objects.
        GameObject road = Obj("Road", null, 4, 4, 5);
        road.AddComponent<MeshRenderer>();
        road.AddComponent<RoadUVSlider>();
        GameObject clouds = Obj("Clouds", null, 4, 10, 5);
        clouds.AddComponent<MeshRenderer>();
        clouds.AddComponent<UVscroll>().uvAnimationRate = new Vector2(0.05f, 0);
        GameObject dust = Obj("DustSpawner", null, 4, 9, 2);
        GameObject dustSample = Obj("Dust", dust.transform);
        // The dust sample is kept inactive as the spawner's template and spreads 3 units across
        // and 0.5 up or down.
        dustSample.SetActive(false);
        Sprite(dustSample, "dust");
        dustSample.AddComponent<VFX>();
        RandomObjectSpawner spawner = dust.AddComponent<RandomObjectSpawner>();
        spawner.sample = dustSample;
        spawner.xSpray = 3;
        spawner.ySpray = 0.5f;

        // Right panel: the ability buttons.
        GameObject right = Ui("RightPanel", ui, 500, 0);
        // Reparented with local values kept, now that RightPanel exists.
        refill.transform.SetParent(right.transform, false);
        Button storm = Blink(Press("StormAdButton", right.transform, null, "Destroy 20% blocks"));
        storm.gameObject.AddComponent<UnityAdsButtonStorm>();
        Button inventoryButton = Blink(Press("BackpackButton", right.transform, null));
        inventoryButton.gameObject.AddComponent<ImageSprite>();
        GameObject smelterButton = Press("SmelterButton", right.transform, null).gameObject;
        Button skillsButton = Blink(Press("SkillsButton", right.transform, null));
        skillsButton.gameObject.AddComponent<RightPanelButtonsGlow>();
        GameObject rouletteButton = Press("RouletteButton", right.transform, null).gameObject;

        // Backpack, its slots, selectors, hint, trash and drop catcher.
        GameObject backpackGo = Ui("Backpack", ui, 0, -200);
        Audio(backpackGo).clip = Content.Clip("BackpackFull");
        Backpack backpack = backpackGo.AddComponent<Backpack>();
        // dataBase is a separate list holding the same item assets as Content.Items.
        backpack.ySize = 4;
        backpack.dataBase = Content.Items.ToList();
        backpack.data = new List<SlotData>();
        backpack.slotsGroup = Ui("Slots", backpackGo.transform);
        backpack.slotsGroup.AddComponent<GridLayoutGroup>().cellSize = Vector2.one;
        backpack.slotsGroup.AddComponent<GridResizer>();
        backpack.blockedSlotsGroup = Ui("BlockedSlots", backpackGo.transform);
        // The slot template is built from the same parts as Slot, but as an inactive prefab that
        // Backpack copies.
        backpack.slotSample = Prefab("InventorySlot");
        backpack.slotSample.AddComponent<RectTransform>();
        backpack.slotSample.AddComponent<Image>();
        backpack.slotSample.AddComponent<SlotMBInventory>();
        Item(backpack.slotSample.transform);
        backpack.blockedSlotSample = Prefab("BlockedSlot");
        backpack.blockedSlotSample.AddComponent<RectTransform>();
        backpack.blockedSlotSample.AddComponent<Image>();
        backpack.firstSelector = Picture("FirstSelector", backpackGo.transform, "selector").gameObject;
        backpack.secondSelector = Picture("SecondSelector", backpackGo.transform, "selector").gameObject;
        backpack.hint = Label("Hint", backpackGo.transform, "Item Name", true);
        backpack.inventoryButton = inventoryButton;
        backpack.inventoryButtonRed = inventoryButton.GetComponent<BlinkSinusoidUI>();
        inventoryButton.onClick.AddListener(backpack.ShowHideInventory);
        // Trash uses id 200, apart from the smelter's 100 to 103.
        Slot<SlotMBTrash>("Trash", backpackGo.transform, 200);
        Press("SplitButton", backpackGo.transform, backpack.SepareteSlot);
        Press("CloseBackpackButton", backpackGo.transform, backpack.Close);
        backpackGo.AddComponent<BackPackSlotsHider>();
        backpackGo.AddComponent<BackpackAudio>();
        backpackGo.AddComponent<SFX>();
        // With mining on the backpack is not fixed, and with it off it is fixed. Host.Screen
        // reports this state.
        mining.onValueChanged.AddListener(on => backpack.SetFix(!on));

        GameObject chaser = Ui("ItemChaser", ui);
        ItemMB chaserItem = chaser.AddComponent<ItemMB>();
        // Unlike Item, the chaser's text and icon are left active.
        chaserItem.textGO = Label("ChaserCount", chaser.transform, "");
        chaserItem.imageGO = Picture("ChaserIcon", chaser.transform, "empty");
        chaser.AddComponent<ItemChaser>();

        GameObject catcher = Obj("DropCatcher", null, 7, -1.5f, 0);
        Audio(catcher);
        DropCatcher dropCatcher = catcher.AddComponent<DropCatcher>();
        dropCatcher.clips = new[] { Content.Clip("Catch1"), Content.Clip("Catch2") };
        Sprite(catcher, "chest");
        SpriteButton chest = catcher.AddComponent<SpriteButton>();
        chest.OnClickEvent = new OtherEvents { events = new UnityEvent() };
        // Clicking the chest opens or closes the backpack, just as the backpack button does.
        chest.OnClickEvent.events.AddListener(backpack.ShowHideInventory);

        // Smelter panel with ore, fuel and product slots.
        GameObject smelterGo = Ui("SmelterPanel", ui, 0, 300);
        SmelterGO smelter = smelterGo.AddComponent<SmelterGO>();
        smelter.SmelterPanel = smelterGo.transform;
        // The smelter takes 100 and its slots take 101 to 103.
        smelter.id = 100;
        smelter.ore = Slot<SlotMBSmelter>("OreSlot", smelterGo.transform, 101);
        smelter.fuel = Slot<SlotMBSmelter>("FuelSlot", smelterGo.transform, 102);
        smelter.product = Slot<SlotMBProduct>("ProductSlot", smelterGo.transform, 103);
        smelter.timerUI = Label("SmelterTimer", smelterGo.transform, "0.0");
        smelterButton.GetComponent<Button>().onClick.AddListener(() => smelter.SetActive(true));
        Press("CloseSmelterButton", smelterGo.transform, () => smelter.SetActive(false));

        // Skill tree and craft panel.
        GameObject skills = Ui("SkillsPanel", ui);
        Label("SkillsTitle", skills.transform, "TREE OF SKILLS:", true);
        Label("ChooseTitle", skills.transform, "CHOOSE A SKILL:", true);
        Press("CloseSkillsButton", skills.transform, () => skills.SetActive(false), "CLOSE");
        skillsButton.onClick.AddListener(() => skills.SetActive(true));
        // A 4x2 grid gives room for the eight crafts in Content.Crafts.
        GameObject tree = Ui("SkillTree", skills.transform);
        tree.AddComponent<GridLayoutGroup>();
        tree.AddComponent<GridLayoutScript>().canvas = canvas.GetComponent<RectTransform>();
        tree.GetComponent<GridLayoutScript>().col = 4;
        tree.GetComponent<GridLayoutScript>().row = 2;
        ToggleGroup skillGroup = tree.AddComponent<ToggleGroup>();
        GameObject craftGo = Obj("CraftPanel", skills.transform, 0, 0, 0);
        Sprite(Obj("CraftBackground", craftGo.transform), "craftbg");
        CraftPanel craftPanel = craftGo.AddComponent<CraftPanel>();
        var treeSlots = new List<AbilitieTreeSlot>();
        foreach (CraftD craft in Content.Crafts)
        {
            // Every skill toggle joins one ToggleGroup.
            Toggle t = Switch("Skill_" + craft.abilityType, tree.transform, false);
            t.group = skillGroup;
            Label("SkillLevel", t.transform, "0/0");
            AbilitieTreeSlot s = t.gameObject.AddComponent<AbilitieTreeSlot>();
            s.craftDLevels = craft;
            s.aData = new AbilityData(0, 0);
            s.bar = Picture("Bar", t.transform, "bar");
            s.icon = Picture("SkillIcon", t.transform, "skillicon");
            s.iconPressed = Picture("SkillIconPressed", t.transform, "skillicon");
            // s is declared inside the loop, so each toggle calls its own slot.
            t.onValueChanged.AddListener(_ => s.Click());
            treeSlots.Add(s);
        }
        // This is the ballsCount skill, the first entry in Content.Crafts.
        craftPanel.firstSelectedAbility = treeSlots[0];
        craftPanel.selector = Picture("SkillSelector", skills.transform, "selector").transform;
        craftPanel.slotSample = Prefab("CraftSlot");
        craftPanel.slotSample.AddComponent<RectTransform>();
        craftPanel.slotSample.AddComponent<Image>();
        craftPanel.slotSample.AddComponent<SlotMBCraft>();
        Item(craftPanel.slotSample.transform);
        craftPanel.header = Label("SkillHeader", skills.transform, "", true);
        craftPanel.body = Label("SkillBody", skills.transform, "", true);
        Label("CurrentTitle", skills.transform, "CURRENT LEVEL:", true);
        Label("NextTitle", skills.transform, "NEXT LEVEL:", true);
        craftPanel.currentLevelValue = Label("CurrentValue", skills.transform, "");
        craftPanel.nextLevelValue = Label("NextValue", skills.transform, "");
        craftPanel.arrow = Picture("CraftArrow", skills.transform, "arrow").gameObject;
        craftPanel.textSpawnerPosition = Obj("LevelUpTextPosition", craftGo.transform, 0, 1).transform;
        craftPanel.textSpawner = Prefab("LevelUpText");
        craftPanel.textSpawner.AddComponent<TextMesh>().text = "Level Up!";
        craftPanel.textSpawner.AddComponent<ForeignText>();
        GameObject levelUp = Ui("LevelUpPanel", ui);
        Label("NewLevelTitle", levelUp.transform, "NEW LEVEL!", true);
        Label("NewLevelText", levelUp.transform, "A NEW SKILL AND NEW TYPES OF RESOURCES ARE AVAILABLE", true);
        Press("CloseLevelUpButton", levelUp.transform, () => levelUp.SetActive(false), "CLOSE");
        levelUp.AddComponent<BlackBGCloser>().objToHide = levelUp;
        // The panel is inactive before SoundVolumeDown is added.
        levelUp.SetActive(false);
        levelUp.AddComponent<SoundVolumeDown>();
        craftPanel.levelUpPanel = levelUp;

        // Wheel of fortune.
        GameObject rouletteGo = Obj("Roulette");
        Roulette roulette = rouletteGo.AddComponent<Roulette>();
        GameObject roulettePanel = Ui("RoulettePanel", ui);
        Label("RouletteTitle", roulettePanel.transform, "WHEEL OF FORTUNE", true);
        Label("RouletteHint", roulettePanel.transform, "ROULETTE offer changes every 120 seconds and depends on player's LEVEL", true);
        // 120 seconds matches the hint's wording.
        roulette.rateOffer = 120;
        roulette.speed = 0.5f;
        roulette.time = 1; // the spin's progress: the wheel is still until a spin starts
        roulette.anim = AnimationCurve.EaseInOut(0, 0, 1, 1);
        roulette.chanceType = Content.Wheel;
        // Five colours.
        roulette.colors = new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.gray };
        roulette.chanceObjects = new GameObject[0];
        roulette.chancesGroup = Ui("Chances", roulettePanel.transform).transform;
        roulette.sample = Picture("ChanceSample", roulette.chancesGroup, "chance").gameObject;
        ChanceSample chance = roulette.sample.AddComponent<ChanceSample>();
        chance.transformation = roulette.sample.transform;
        chance.text = Label("ChanceCount", roulette.sample.transform, "");
        chance.sprite = Picture("ChanceIcon", roulette.sample.transform, "empty");
        // The sample is made under the chances group, then hidden as a template.
        roulette.sample.SetActive(false);
        roulette.arrow = Picture("RouletteArrow", roulettePanel.transform, "arrow").transform;
        roulette.spinButtons = Ui("SpinButtons", roulettePanel.transform);
        roulette.buttons = roulette.spinButtons.AddComponent<CanvasGroup>();
        Label("SpinTitle", roulette.spinButtons.transform, "SPIN?", true);
        // The wheel's buttons are locked while it spins; Roulette.FinishedSpinning unlocks them, and so
        // does closing the panel of a skipped or failed ad unless a spin is still under way.
        UnityAction lockWheel = () => roulette.buttons.interactable = false;
        UnityAction unlockWheel = () => roulette.buttons.interactable = roulette.time >= 1;
        // The UnityAction delegates are combined, so SpinButton runs first and then the wheel is
        // locked. The "50" label is not translated.
        Button spin = Press("SpinButton", roulette.spinButtons.transform, roulette.SpinButton + lockWheel, "50", false);
        spin.gameObject.AddComponent<SpendGoldButton>();
        spin.gameObject.AddComponent<ScaleSinusoid>().scaleVector = new Vector3(0.05f, 0.05f, 0);
        // The ad spin button only locks the wheel.
        Press("SpinAdButton", roulette.spinButtons.transform, lockWheel).gameObject.AddComponent<UnityAdsButtonRouletteSpin>();
        GameObject rewardGo = Ui("RewardButton", roulettePanel.transform);
        Label("RewardTitle", rewardGo.transform, "YOUR REWARD:", true);
        rewardGo.AddComponent<Image>();
        Button rewardButton = rewardGo.AddComponent<Button>();
        roulette.rewardButton = rewardGo.AddComponent<RewardButton>();
        roulette.rewardButton.countText = Label("RewardCount", rewardGo.transform, "0");
        roulette.rewardButton.itemImage = Picture("RewardIcon", rewardGo.transform, "empty");
        rewardButton.onClick.AddListener(roulette.rewardButton.TakeRewardButton);
        rewardGo.SetActive(false);
        Press("CloseRouletteButton", roulettePanel.transform, () => roulettePanel.SetActive(false), "CLOSE");
        roulette.offerIcon = Picture("OfferIcon", rouletteButton.transform, "offer").gameObject;
        // The offer icon on the roulette button bobs by 10 along y.
        roulette.offerIcon.AddComponent<sinusoid>().moveVector = new Vector3(0, 10, 0);
        rouletteButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            roulettePanel.SetActive(true);
            roulette.offerIcon.SetActive(false);
            // The panel is shown and the offer icon hidden before the roulette is initialised.
            roulette.InitializeRoulette();
        });

        // GUI: it reads the backpack, smelter and panels made above, and starts before the first wave.
        GameObject credits = Ui("CreditsPanel", ui);
        Label("CreditsTitle", credits.transform, "ABOUT GAME", true);
        credits.AddComponent<ScrollRect>();
        credits.AddComponent<Titles>();
        Press("CreditsButton", options.transform, () => credits.SetActive(true));
        Press("CloseOptionsButton", options.transform, () => options.SetActive(false), "CLOSE");
        Press("RestartLevelButton", options.transform, game.RestartLevel);

        GameObject score = Ui("ScorePanel", ui);
        Label("ScoreTitle", score.transform, "MINING IS OVER!", true);
        Label("HighScoreText", score.transform, "").gameObject.AddComponent<HighScoreText>();
        GameObject quit = Ui("QuitPanel", ui);
        Label("QuitTitle", quit.transform, "QUIT THE GAME?", true);
        Press("ExitButton", quit.transform, game.Quit, "EXIT");
        Press("CloseQuitButton", quit.transform, () => quit.SetActive(false), "CLOSE");

        GameObject ads = Obj("AdsPanels");
        AdsPanels adsPanels = ads.AddComponent<AdsPanels>();
        adsPanels.skipPanel = Ui("SkipPanel", ui);
        Label("SkipText", adsPanels.skipPanel.transform, "Video Skipped", true);
        // Closing either ad panel unlocks the wheel only if roulette.time has reached 1.
        Press("CloseSkipButton", adsPanels.skipPanel.transform, () => { adsPanels.skipPanel.SetActive(false); unlockWheel(); }, "CLOSE");
        adsPanels.errorPanel = Ui("ErrorPanel", ui);
        Label("ErrorText", adsPanels.errorPanel.transform, "Connection Problem. Check internet connection or try later.", true);
        Press("CloseErrorButton", adsPanels.errorPanel.transform, () => { adsPanels.errorPanel.SetActive(false); unlockWheel(); }, "CLOSE");

        Button nextWave = Press("NextWaveButton", bottom.transform, null);
        // The button disables itself before the balls are returned, so a second click can't repeat
        // it.
        nextWave.onClick.AddListener(() => { nextWave.interactable = false; turret.ReturnBalls(); });

        GameObject gui = Obj("GUIManager");
        // GUIManager is made after every object it is given, so those objects exist when it reads
        // them.
        GUIManager manager = gui.AddComponent<GUIManager>();
        manager.topPanel = top;
        manager.botPanel = botPanel;
        manager.rightPanel = right;
        manager.smelter = smelter;
        manager.skillsPanel = skills;
        manager.backpack = backpack;
        manager.optionsPanel = options;
        manager.scorePanel = score;
        manager.roulettePanel = roulettePanel;
        manager.quitPanel = quit;
        manager.creditsPanel = credits;
        manager.nextWaveButton = nextWave;
        manager.overlayGroupLayer = ui;
        manager.miningToggle = mining;
        // LevelManager is looked up when the button is clicked, not when the scene is built.
        Press("RestartButton", score.transform, () => { score.SetActive(false); UnityEngine.Object.FindObjectOfType<LevelManager>().RestartButton(); });
        Press("RestartProgressButton", options.transform, () => UnityEngine.Object.FindObjectOfType<LevelManager>().RestartProgress());

        GameObject hide = Obj("HideWhenShooting");
        HideWhenShooting hider = hide.AddComponent<HideWhenShooting>();
        hider.objectToHide = new[] { botPanel.transform };
        // BotPanel is hidden while the turret is in the Shooting state.
        hider.state = TurretStates.Shooting;

        // Blocks, power-ups and their effects.
        GameObject lighting = Prefab("LightingStorm");
        Sprite(lighting, "lighting1");
        Audio(lighting).clip = Content.Sounds.Lighting;
        // Three lighting sprites are given to LightingStorm.
        lighting.AddComponent<LightingStorm>().sprites = new[] { Content.Art("lighting1"), Content.Art("lighting2"), Content.Art("lighting3") };
        // DropVFX gets no VFX script, unlike the block effects.
        GameObject dropVfx = Vfx("DropVFX", false);
        GameObject drop = Prefab("Drop");
        Sprite(drop, "drop");
        drop.AddComponent<Drop>().vfx = dropVfx;
        GameObject blockVfx = Vfx("BlockVFX"), goldenVfx = Vfx("GoldenVFX");
        GameObject hitText = Prefab("HitText");
        hitText.AddComponent<TextMesh>().text = "-1";

        GameObject creatorGo = Obj("BlockCreator", null, 0, 0, 0);
        BlockCreator creator = creatorGo.AddComponent<BlockCreator>();
        creator.blockDs = Content.Blocks;
        creator.caves = Content.Caves;
        // BlockCreator gets its own blank LoadingData.
        creator.LoadedData = new LoadingData();
        creator.lighting = lighting;
        creator.specialBlocks = new GameObject[0];
        creator.destroyButtonGlow = storm.GetComponent<BlinkSinusoidUI>();
        // The block template has title "Block" and an empty id. Each block gets its BlockD from
        // the creator.
        creator.blockSample = Breakable<BlockMB>("Block", "Block", "", blockVfx, goldenVfx, lighting);
        BlockMB blockMB = creator.blockSample.GetComponent<BlockMB>();
        blockMB.dropSample = drop;
        blockMB.textObject = hitText;
        GameObject dynamite = Breakable<DynamitMB>("Dynamite", "PowerUp", "Dynamite", blockVfx, goldenVfx, lighting);
        // Dynamite starts with both hp and initialHp at 2.
        dynamite.GetComponent<DynamitMB>().hp = dynamite.GetComponent<DynamitMB>().initialHp = 2;
        // Order: Health, Directional, Lighting, Dynamite.
        creator.powerUps = new[]
        {
            PowerUpPrefab<PowerUp_Health>("Health"),
            PowerUpPrefab<PowerUp_Directional>("Directional"),
            PowerUpPrefab<PowerUpLighting>("Lighting"),
            dynamite,
        };

    }

    static void Wall(string name, float x, float y, float w, float h)
    {
        GameObject wall = Obj(name, null, x, y, 0, 10);
        Box(wall, w, h);
        // A plain SolidThing, so Host.Describe leaves the walls out.
        wall.AddComponent<SolidThing>().title = "Wall";
    }

    static GameObject BallPrefab()
    {
        GameObject ball = Prefab("Ball");
        Sprite(Obj("BallSprite", ball.transform), "ball");
        // Radius 0.15, with child objects for the spikes, lighting and golden looks.
        ball.AddComponent<CircleCollider2D>().radius = 0.15f;
        BulletBall b = ball.AddComponent<BulletBall>();
        b.spikes = Obj("Spikes", ball.transform);
        b.lightingObject = Obj("BallLighting", ball.transform);
        b.goldenSphere = Obj("GoldenSphere", ball.transform);
        return ball;
    }

    static GameObject Breakable<T>(string name, string title, string id, GameObject vfx, GameObject golden, GameObject lighting) where T : SolidThingBreakable
    {
        GameObject go = Prefab(name);
        // Layer 10, a 1x1 box, and a mesh sprite named after the lowercased prefab name, such as
        // "block" or "dynamite".
        go.layer = 10;
        Box(go, 1, 1);
        GameObject mesh = Obj("Mesh", go.transform);
        Sprite(mesh, name.ToLower());
        mesh.AddComponent<Animation>().clip = new AnimationClip { name = "Hit" };
        GameObject text = Obj("HpText", go.transform, 0, 0, -0.1f);
        TextMesh hpText = text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
        // The HP text sits slightly in front of the block, with sorting order 5.
        text.AddComponent<SortingLayerExpose>().sortingOrder = 5;
        T b = go.AddComponent<T>();
        b.title = title;
        b.id = id;
        b.textHp = hpText;
        b.animationMesh = mesh;
        // Crack overlays are created in the order 25, 50, 75; Host.Describe lists the enabled ones
        // in the order 75, 50, 25.
        b.cracks25 = Sprite(Obj("Cracks25", go.transform), "cracks25");
        b.cracks50 = Sprite(Obj("Cracks50", go.transform), "cracks50");
        b.cracks75 = Sprite(Obj("Cracks75", go.transform), "cracks75");
        b.DestroyVFX = vfx;
        b.DestroyVFXGolden = golden;
        b.LightingVFXGolden = lighting;
        go.AddComponent<ThingMovingDown>();
        return go;
    }

    static GameObject PowerUpPrefab<T>(string id) where T : PowerUp
    {
        GameObject go = Prefab("PowerUp" + id);
        // Layer 12, a trigger circle, and a sprite named "powerup" followed by the lowercased id.
        go.layer = 12;
        Sprite(go, "powerup" + id.ToLower());
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        T p = go.AddComponent<T>();
        p.title = "PowerUp";
        p.id = id;
        go.AddComponent<ThingMovingDown>();
        return go;
    }
}
