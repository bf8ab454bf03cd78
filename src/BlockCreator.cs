/*
 * On each next-wave event, spawns a row of blocks and power-ups at spawnPosY. Columns are chosen
 * either at random or from the white pixels of one row of a cave texture per wave. Block types are
 * drawn by weighted chance among the BlockDs that player level and wave level allow, and block HP
 * grows with the wave level. Every spawned object goes into the blocks list. That list is saved to
 * and rebuilt from SaveLoad's data, counted to switch the destroy-button glow, cleared on restart,
 * and sampled by ExplodingBlocks, which destroys a quarter of the blocks with lightning.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BlockCreator : MonoBehaviour
{
    public static BlockCreator instance;
    public int initialWavesSpawn = 5;
    [Header ("Position")]
    public int minX = 1;
    public int maxX = 7;
    public int spawnPosY = 8;
    [Header("Min/MaxCount")]
    public int minBlocksCount = 3;
    public int maxBlocksCount = 5;
    public int powerUpPercent = 25;
    public int BonusBlockSpawnRate = 7;
    public int BonusHPSpawnRate = 3;
    /// <summary>
    /// Chance from 0 to 1, rolled on each random wave, of switching to cave mode from the next wave
    /// on.
    /// </summary>
    public float cavePercent = 0.07f;

    public List<GameObject> blocks = new List<GameObject>();

    public GameObject blockSample;

    public BlockDOrder blockDs;

    int lengthX;
    int rowCount;

    [Header("Bonuses")]
    public GameObject[] powerUps;
    [Header("SpecialBlocks")]
    public GameObject[] specialBlocks;
    [Header("Caves")]
    public Texture2D[] caves;
    /// <summary>
    /// Cave layout texture: pixel x is the column offset from minX, and pixel y is the cave wave
    /// index.
    /// </summary>
    public Texture2D choosenCave;

    float zDepth;
    /// <summary>
    /// The texture row that the next cave wave reads.
    /// </summary>
    public int caveWave = 0;

    public CaveStates caveState = CaveStates.Random;
    [Header("Lighting")]
    public GameObject lighting;
    public float lightingSpeed = 0.6f;
    [Header ("GUI")]
    public BlinkSinusoidUI destroyButtonGlow;

    public LoadingData LoadedData;


    [Header("StartWaves")]
    public bool startWaves = true;
    public int startWavesCount = 3;

    public int countToGlow = 40;

    /// <summary>
    /// Per-column occupancy for the current wave. Index 0 maps to column minX.
    /// </summary>
    bool[] isBlocks;
    bool powerUpSpawned = false;
    public static Color DarkerColor;
    /// <summary>
    /// Tint for a checkerboard pattern. On load it goes to blocks whose integer x + y is even; at
    /// spawn it goes to blocks whose x + wave level is even.
    /// </summary>
    public Color darkerColor = new Color(0.8901961f, 0.8980392f, 1, 1);

    public void ExplodeBlocks()
    {
        StartCoroutine(ExplodingBlocks());
    }
    /// <summary>
    /// Scratch list that ExplodingBlocks fills and clears again at the end.
    /// </summary>
    List<GameObject> blocksOnly = new List<GameObject>();

    public IEnumerator ExplodingBlocks()
    {
        // Destroyed objects compare equal to null, so they are dropped before the scan.
        blocks.RemoveAll(item => item == null);
        foreach (var item in blocks)
        {
            if (item.GetComponent<BlockMB>() != null)
            {
                blocksOnly.Add(item);
            }
        }
        // Rounded down: 10 blocks give 2 explosions, and fewer than 4 blocks give none.
        int quarter = blocksOnly.Count/4;
        int exploded = 0;

        while (exploded < quarter && blocksOnly.Count > 0)
        {
            int i = Random.Range(0, blocksOnly.Count);
            if (blocksOnly[i] != null && blocksOnly[i].GetComponent<BlockMB>() != null)
            {
                // The wait comes before each strike. A block can be destroyed during the wait,
                // which is why it is checked for null again afterwards.
                yield return new WaitForSeconds(lightingSpeed);
                if (blocksOnly[i] == null) continue;
                Vector3 lightingPos = blocksOnly[i].transform.position;
                // The lightning is spawned half a unit below the block's centre.
                lightingPos.y = lightingPos.y - 0.5f;
                Instantiate(lighting, lightingPos, Quaternion.identity);
                blocksOnly[i].GetComponent<BlockMB>().DestroyVisual();
                blocksOnly.Remove(blocksOnly[i]);
                exploded++;
            }
            else blocksOnly.RemoveAt(i);
        }
        blocksOnly.Clear();
    }

    /// <summary>
    /// Counts power-up spawns so that the powerUps prefabs are used in turn.
    /// </summary>
    int powerUpNumber = 0;
    private void Awake()
    {
        instance = this;
        // Listeners are added in Awake so that the OnNextWave invoke in Start already reaches
        // OnNewWave.
        EventManager.OnNextWave.AddListener(OnNewWave);
        EventManager.OnRestart.AddListener(OnRestart);
        // Column count, inclusive of both ends: minX 1 and maxX 7 give 7 columns.
        lengthX = maxX - minX + 1;
        choosenCave = caves[Random.Range(0, caves.Length)];
        // Spawned objects take this object's z.
        zDepth = transform.position.z;
    }
    void Start()
    {
        rowCount = maxX - minX + 1;

        // A loaded game restores its saved blocks and starts a new wave only when the saved
        // isShooting flag is set. A fresh game starts a wave at once.
        if (SaveLoad.gameLoaded)
        {
            LoadBlocks();
            if (SaveLoad.Instance.loadingData.levelData.isShooting)
            {
                EventManager.OnNextWave.Invoke();
            }
            GlowCheck();
        }
        else
        {
            EventManager.OnNextWave.Invoke();
        }
    }

    public void LoadBlocks()
    {
        if (LoadedData != null)
        {
            LoadedData = SaveLoad.Instance.loadingData;

            // Each saved DataBlock is rebuilt according to its title: "Block", "PowerUp" or
            // "Special". Any other title is skipped.
            for (int i = 0; i < LoadedData.blocks.Length; i++)
            {
                if (LoadedData.blocks[i].title == "Block")
                {

                    GameObject block = Instantiate(blockSample, LoadedData.blocks[i].pos.V3, Quaternion.identity);
                    block.GetComponent<BlockMB>().initialHp = LoadedData.blocks[i].initialHp;
                    block.GetComponent<BlockMB>().Hp = LoadedData.blocks[i].hp;
                    block.GetComponent<BlockMB>().blockD = GetBlockDIDByTitle(LoadedData.blocks[i].blockIdTitle);
                    // Restores the checkerboard tint: a saved position of (3, 5) sums to 8, which
                    // is even, so the block is tinted.
                    if (((int)LoadedData.blocks[i].pos.x + (int)LoadedData.blocks[i].pos.y) % 2 == 0) block.GetComponent<BlockMB>().animationMesh.GetComponent<SpriteRenderer>().color = darkerColor;

                    blocks.Add(block);
                    // Runs after blockD and the HP values are set, so the block refreshes with its
                    // restored state.
                    block.GetComponent<BlockMB>().UpdateBlock();
                                       
                }

                else if (LoadedData.blocks[i].title == "PowerUp")
                {
                    for (int k = 0; k < powerUps.Length; k++)
                    {
                        // Prefabs are matched to the saved blockIdTitle by comparing string hash
                        // codes, and every matching prefab is instantiated.
                        if (powerUps[k].GetComponent<ThingMB>().id.GetHashCode() == LoadedData.blocks[i].blockIdTitle.GetHashCode())
                        {
                            GameObject thing = Instantiate(powerUps[k], LoadedData.blocks[i].pos.V3, Quaternion.identity);
                            thing.GetComponent<ThingMB>().hp = LoadedData.blocks[i].hp;
                            thing.GetComponent<ThingMB>().initialHp = LoadedData.blocks[i].initialHp;
                            blocks.Add(thing);
                        }
                    }
                }


                else if (LoadedData.blocks[i].title == "Special")
                {
                    for (int k = 0; k < specialBlocks.Length; k++)
                    {
                        if (specialBlocks[k].GetComponent<ThingMB>().id.GetHashCode() == LoadedData.blocks[i].blockIdTitle.GetHashCode())
                        {
                            GameObject thing = Instantiate(specialBlocks[k], LoadedData.blocks[i].pos.V3, Quaternion.identity);
                            thing.GetComponent<ThingMB>().hp = LoadedData.blocks[i].hp;
                            thing.GetComponent<ThingMB>().initialHp = LoadedData.blocks[i].initialHp;
                            blocks.Add(thing);
                        }
                    }
                }
            }

        }
    }

    public void SaveBlocks()
    {
        if (blocks != null) blocks.RemoveAll(item => item == null);
        // The array is sized after null entries are removed. An entry without a ThingMB leaves its
        // slot in the array null.
        if (blocks.Count > 0)
        {
            DataBlock[] dataBlocks = new DataBlock[blocks.Count];

            for (int i = 0; i < blocks.Count; i++)
            {

                if (blocks[i].GetComponent<ThingMB>() != null && blocks[i] != null)
                {
                
                    DataBlock block = new DataBlock();
                    // Each axis is cast to int, which truncates, so x = 3.9 is saved as 3.
                    block.pos.V3 = new Vector3((int)blocks[i].transform.position.x, (int)blocks[i].transform.position.y, (int)(blocks[i].transform.position.z));
                    block.title = blocks[i].GetComponent<ThingMB>().title;
                    block.initialHp = (blocks[i].GetComponent<ThingMB>()).initialHp;
                    block.hp = (blocks[i].GetComponent<ThingMB>()).hp;
                    // Only an exact BlockMB stores its BlockD title; every other ThingMB stores
                    // its own id. LoadBlocks matches against the same values.
                    if (blocks[i].GetComponent<ThingMB>().GetType() == typeof(BlockMB))
                    {
                        block.blockIdTitle = blocks[i].GetComponent<BlockMB>().blockD.title;
                    }
                    else
                    {
                        block.blockIdTitle = blocks[i].GetComponent<ThingMB>().id;
                    }
                    dataBlocks[i] = block;
                }

            }

            SaveLoad.Instance.loadingData.blocks = dataBlocks;



        }
        else SaveLoad.Instance.loadingData.blocks = new DataBlock[0];

    }

    public void OnRestart()
    {
        // Destroy is deferred to the end of the frame, and the list is emptied straight away.
        foreach (var item in blocks)
        {
            Destroy(item);
        }

        blocks.Clear();
    }

    public void GlowCheck()
    {
        // With countToGlow at 40, a list of 40 or more entries starts the blink and fewer entries
        // stop it.
        if (blocks.Count >= countToGlow)
        {
            destroyButtonGlow.StartBlink();
        }
        else
        {
            destroyButtonGlow.Stop();
        }
    }

    public void OnNewWave()
    {       

        // Checked before this wave spawns, so the count covers only the entries already in the
        // list.
        GlowCheck();

        if (blocks != null)
        blocks.RemoveAll(item => item == null);
        isBlocks = new bool[rowCount];

        if (caveState == CaveStates.Caves)
        {
            // Reads one texture row per wave. A white pixel at i spawns a block at minX + i, so
            // the texture width must not exceed rowCount, since i also indexes isBlocks.
            for (int i = 0; i < choosenCave.width; i++)
            {
                // The comparison is exact, so only pure white pixels spawn blocks.
                if (choosenCave.GetPixel(i, caveWave) == Color.white)
                {
                    isBlocks[i] = true;
                    SpawnRandomBlock(i + minX);
                }
            }

            // A full row leaves no free column. Without this check, the power-up search below
            // could never finish.
            bool full = true;
            foreach (var item in isBlocks)
            {
                if (item == false) full = false;
            }

            if (Random.Range(0, 100) < powerUpPercent && full == false)
            {

                powerUpSpawned = false;
                // Picks random columns until it finds one with no block in it.
                if (!powerUpSpawned)
                {
                    while (!powerUpSpawned)
                    {
                        int powerUpX = Random.Range(0, rowCount);
                        if (!isBlocks[powerUpX])
                        {
                            powerUpSpawned = true;
                            SpawnPowerUP(powerUpX + minX);
                        }
                    }
                }
            }

                // With a texture height of 10, rows 0 to 9 are used. The wave after row 9 resets
                // to row 0, picks a new cave and returns to random mode.
                if (caveWave >= choosenCave.height - 1)
                {
                    caveWave = 0;
                    choosenCave = caves[Random.Range(0, caves.Length)];
                    caveState = CaveStates.Random;
                }
                else
                {
                     caveWave++;
                }



        }
        else if (caveState == CaveStates.Random)
        {
            isBlocks = new bool[rowCount];
            // The upper bound of an int Random.Range is exclusive, so the +1 makes maxBlocksCount
            // reachable: 3 to 5. maxBlocksCount must not exceed rowCount, or the loop below cannot
            // pick enough distinct columns.
            int blocksCount = Random.Range(minBlocksCount, maxBlocksCount + 1);
            int count = 0;
            while (count < blocksCount)
            {
                int x = Random.Range(0, rowCount);
                if (isBlocks[x] == false)
                {
                    isBlocks[x] = true;
                    count++;
                }
            }


            for (int i = 0; i < isBlocks.Length; i++)
            {
                if (isBlocks[i]) SpawnRandomBlock(minX + i);
            }

           

            // This path has no full-row check, so a free column exists only while blocksCount is
            // below rowCount.
            if (Random.Range(0, 100) < powerUpPercent)
            {

                powerUpSpawned = false;
                if (!powerUpSpawned)
                {
                    while (!powerUpSpawned)
                    {
                        int powerUpX = Random.Range(0, isBlocks.Length);
                        if (!isBlocks[powerUpX])
                        {
                            powerUpSpawned = true;
                            SpawnPowerUP(powerUpX + minX);
                        }
                    }
                }
            }

            // The switch only changes caveState, so the cave layout starts with the next wave.
            if (Random.Range(0f, 1f) < cavePercent)
            {

                caveState = CaveStates.Caves;

            }

        }



    }


    void SpawnRandomBlock(int x)
    {
        GameObject blockIns = Instantiate(blockSample, new Vector3(x, spawnPosY, zDepth), Quaternion.identity);
        blocks.Add(blockIns);

        BlockMB blockInsMB = blockIns.GetComponent<BlockMB>();
        
        // Using the wave level flips the checkerboard pattern from one wave to the next.
        if ((x+LevelManager.WaveLevel)%2==0) blockInsMB.animationMesh.GetComponent<SpriteRenderer>().color = darkerColor;

        int totalShares = 0;
        List<BlockD> availableBlocks = new List<BlockD>();

        for (int i = 0; i < blockDs.order.Length; i++)
        {
            // A BlockD qualifies when the saved player level is at least its requirement and the
            // wave level lies within its min and max, both inclusive.
            if (SaveLoad.Instance.loadingData.levelData.playerLevel >= blockDs.order[i].playerLevelRequire && (LevelManager.WaveLevel >= blockDs.order[i].minLvlToSpawn && LevelManager.WaveLevel <= blockDs.order[i].maxLvlToSpawn))
            {
                totalShares += blockDs.order[i].spawnPercent;
                availableBlocks.Add(blockDs.order[i]);
            }
        }


        int localSharesCount = 0;
        // Weighted pick: with weights 100 and 50 (total 150), a random value below 0.667 picks the
        // first type and anything else picks the second.
        float random = Random.Range(0f, 1f);
        for (int i = 0; i < availableBlocks.Count; i++)
        {
            localSharesCount += availableBlocks[i].spawnPercent;

            if (random < (localSharesCount*1f / totalShares*1f))
            {

                blockIns.GetComponent<BlockMB>().blockD = availableBlocks[i];
                blockIns.GetComponent<BlockMB>().UpdateBlock();
                break;
            }
        }

        // If no type qualified, blockD stays null and the HP simply equals the wave level.
        if (blockInsMB.blockD != null)
        {
            // Rarer types get more HP: spawnPercent 100 gives a multiplier of 1 and spawnPercent
            // 50 gives 1.5, so wave 20 yields 30 HP.
            float powerMp = 2-(blockInsMB.blockD.spawnPercent / 100f);
            blockInsMB.initialHp = (int)(LevelManager.WaveLevel * powerMp);
            blockInsMB.Hp = blockInsMB.initialHp;
        }
        else
        {
            blockInsMB.initialHp = LevelManager.WaveLevel;
            blockInsMB.Hp = blockInsMB.initialHp;
        }

    }

    public enum CaveStates
    {
        Random,
        Caves
    }

    void SpawnPowerUP(int x)
    {
        // Uses the prefabs in order and wraps around after the last one.
        GameObject powerUpIns = Instantiate(powerUps[powerUpNumber% powerUps.Length], new Vector3(x, spawnPosY, zDepth), Quaternion.identity);
        powerUpNumber++;
        blocks.Add(powerUpIns);
    }

    /// <summary>
    /// Compares title hash codes and returns null when no BlockD matches.
    /// </summary>
    public BlockD GetBlockDIDByTitle(string title)
    {
        for (int i = 0; i < blockDs.order.Length; i++)
        {
            if (blockDs.order[i].title.GetHashCode() == title.GetHashCode())
            {

                return (blockDs.order[i]);
            }      
        }
        return null;
    }

    


}
