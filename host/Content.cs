// The game's content in its plainest working form, as the Unity project's assets would hold it: items,
// block kinds and their order, one CraftD per ability, the sound theme, the wheel's chance tables and
// cave patterns. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Content
{
    /// <summary>
    /// Filled once by the static constructor, in title order. Item searches this list, so every
    /// title used later in the constructor must be one of these, or First throws
    /// InvalidOperationException.
    /// </summary>
    public static readonly List<DropD> Items = new List<DropD>();
    public static BlockDOrder Blocks;
    public static List<CraftD> Crafts;
    public static SoundTheme Sounds;
    public static AudioClip[] Music;
    public static Roulette.RouletteChancesTypes[] Wheel;
    public static Texture2D[] Caves;

    /// <summary>
    /// Each call makes a new blank 100x100 texture and a sprite covering all of it, pivoted at its
    /// centre, so two calls with the same name give two distinct sprites.
    /// </summary>
    public static Sprite Art(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// Makes a mono, non-streamed clip at 44100 Hz whose sample count is seconds times the rate,
    /// truncated: the default 0.3 s gives 13230 samples, and 60 s gives 2646000.
    /// </summary>
    public static AudioClip Clip(string name, float seconds = 0.3f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// A linear, case-sensitive match on the exact title.
    /// </summary>
    public static DropD Item(string title) => Items.First(i => i.title == title);

    static Content()
    {
        // The order here fixes the ids: Stone gets id 1 and Gold gets id 14. Sprite names drop
        // spaces and lower the case, so "Iron Ore" becomes "ironore".
        string[] titles = { "Stone", "Coal", "Wood", "Iron Ore", "Copper Ore", "Silver Ore", "Gold Ore", "Iron Ingot", "Copper Ingot", "Silver Ingot", "Gold Ingot", "Diamond", "Powder", "Gold" };
        for (int i = 0; i < titles.Length; i++)
        {
            var d = ScriptableObject.CreateInstance<DropD>();
            d.name = d.title = titles[i];
            d.id = i + 1;
            d.sprite = Art(titles[i].Replace(" ", "").ToLower());
            Items.Add(d);
        }
        // Each ore's product is the ingot of the same metal, and each carries a
        // fuelPowerForProduct of 2.
        foreach (string metal in new[] { "Iron", "Copper", "Silver", "Gold" })
        {
            Item(metal + " Ore").product = Item(metal + " Ingot");
            Item(metal + " Ore").fuelPowerForProduct = 2;
        }
        Item("Coal").fuelPower = 4;
        Item("Wood").fuelPower = 2;
        Item("Diamond").maxStack = 10;

        Blocks = ScriptableObject.CreateInstance<BlockDOrder>();
        // The arguments are title, spawn percent, minimum wave, player level and drops. Repeated
        // drop titles are kept, so Chest lists Gold twice and Powder once.
        Blocks.order = new[]
        {
            Block("Stone", 100, 0, 1, "Stone"),
            Block("Coal", 60, 0, 1, "Coal"),
            Block("Wood", 60, 0, 1, "Wood"),
            Block("Chest", 15, 2, 1, "Gold", "Gold", "Powder"),
            Block("Iron", 40, 3, 1, "Iron Ore"),
            Block("Copper", 40, 5, 1, "Copper Ore"),
            Block("Silver", 25, 10, 2, "Silver Ore"),
            Block("GoldOre", 20, 15, 3, "Gold Ore"),
            Block("Diamond", 10, 20, 4, "Diamond"),
        };

        // The two unit values are "" or "%". Because Craft builds one level fewer than there are
        // results, each four-result craft gets three levels and ADDITIONAL CHESTS gets two.
        Crafts = new List<CraftD>
        {
            Craft(AbilityType.ballsCount, "BULLETS COUNT", "Increases starting bullets count:", "", 1, new[] { 5, 6, 7, 8 }),
            Craft(AbilityType.maximumHp, "PROTECTIVE ELEMENTS", "Increases health point of turret:", "", 1, new[] { 10, 11, 12, 13 }),
            Craft(AbilityType.lazerCount, "RAYS COUNT", "Increases the number of ray bounces:", "", 1, new[] { 3, 4, 5, 6 }),
            Craft(AbilityType.inventorySlots, "ADDITIONAL CHESTS", "Increases the number of slots:", "", 1, new[] { 14, 21, 28 }),
            Craft(AbilityType.ballsCriticalDamage, "SILVER SPIKES", "Increases the chance of 2x critical strike:", "%", 2, new[] { 5, 10, 20, 30 }),
            Craft(AbilityType.luckyMelting, "SMELTER EFFICIENCY", "Chance of getting double result in smelter:", "%", 2, new[] { 10, 20, 35, 50 }),
            Craft(AbilityType.ballsLuckyDropChance, "GOLDEN BALLS", "Increases the chance of getting extra ores:", "%", 3, new[] { 5, 10, 15, 25 }),
            Craft(AbilityType.laser2, "LASER MODULE", "Increases the damage of laser module:", "", 4, new[] { 0, 1, 2, 3 }),
        };

        Sounds = ScriptableObject.CreateInstance<SoundTheme>();
        // Reflection over SoundTheme's public fields: each AudioClip field gets a blank clip named
        // after the field, each float field is set to 1, and fields of any other type are left
        // alone.
        foreach (var f in typeof(SoundTheme).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(Sounds, Clip(f.Name));
            else if (f.FieldType == typeof(float)) f.SetValue(Sounds, 1f);
        // Host.Screen leaves these two clips out of its list of sounds.
        Music = new[] { Clip("Music1", 60), Clip("Music2", 45) };

        // The arguments are the minimum player level, then tuples of item, chance and count. The
        // chances in each table add up to 100, for example 40+30+20+10.
        Wheel = new[]
        {
            Offer(1, ("Stone", 40, 10), ("Coal", 30, 10), ("Wood", 20, 10), ("Iron Ore", 10, 5)),
            Offer(1, ("Coal", 40, 20), ("Iron Ore", 30, 10), ("Copper Ore", 20, 10), ("Gold", 10, 1)),
            Offer(3, ("Silver Ore", 50, 10), ("Gold Ore", 35, 5), ("Diamond", 15, 1)),
        };

        // The first cave is a 7x5 ring around an open middle; the second is a 7x4 checkerboard.
        Caves = new[] { Cave("1111111", "1100011", "1000001", "1100011", "1111111"), Cave("1010101", "0101010", "1010101", "0101010") };
    }

    static BlockD Block(string title, int percent, int minWave, int playerLevel, params string[] drops)
    {
        var b = ScriptableObject.CreateInstance<BlockD>();
        b.name = b.title = title;
        b.sprite = Art("block" + title.ToLower());
        b.spawnPercent = percent;
        b.minLvlToSpawn = minWave;
        b.playerLevelRequire = playerLevel;
        b.cracksColor = Color.gray;
        // Drops are resolved by title through Item, so an unknown title throws here.
        b.drops = drops.Select(Item).ToArray();
        return b;
    }

    static CraftD Craft(AbilityType type, string header, string body, string unit, int playerLevel, int[] results)
    {
        var c = ScriptableObject.CreateInstance<CraftD>();
        c.name = type.ToString();
        c.abilityType = type;
        c.header = header;
        c.body = body;
        c.unit = unit;
        c.playerLevelRequire = playerLevel;
        c.Results = results;
        c.sprite = Art("skill" + type.ToString().ToLower());
        // Level k needs the two items in needs[k], with counts 3+2k+i. Level 0 needs Stone 3 and
        // Wood 4, level 1 needs Coal 5 and Iron Ingot 6, and level 2 needs Copper Ingot 7 and
        // Silver Ingot 8. For this to work, results must hold one to four entries.
        string[][] needs = { new[] { "Stone", "Wood" }, new[] { "Coal", "Iron Ingot" }, new[] { "Copper Ingot", "Silver Ingot" } };
        c.ability = Enumerable.Range(0, results.Length - 1).Select(level => new CraftD.AbilityLevel
        {
            rq = needs[level].Select((n, i) => new CraftD.Requirement { dropD = Item(n), count = 3 + 2 * level + i }).ToArray()
        }).ToArray();
        return c;
    }

    static Roulette.RouletteChancesTypes Offer(int level, params (string item, int chance, int count)[] chances) =>
        new Roulette.RouletteChancesTypes
        {
            minPlayerLevel = level,
            chances = chances.Select(c => new Roulette.RouletteChances { drop = Item(c.item), chance = c.chance, count = c.count }).ToArray()
        };

    // A cave's rows, top row first; a 1 is a block.
    static Texture2D Cave(params string[] rows)
    {
        // The width comes from the first row and the height from the row count. Pixel (x, y) takes
        // character x of row y: white for '1', black for any other character.
        var t = new Texture2D(rows[0].Length, rows.Length);
        for (int y = 0; y < rows.Length; y++)
            for (int x = 0; x < rows[y].Length; x++)
                t.SetPixel(x, y, rows[y][x] == '1' ? Color.white : Color.black);
        return t;
    }
}
