// Backpack, smelter, skill tree, wheel of fortune and gold, played through the host.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Gives a slot's content as title, " x" and count, or "" when the item has no data. Throws if
    /// the slot or its ItemMB is missing.
    /// </summary>
    static string Has(string slot)
    {
        ItemMB i = Play.Find(slot).GetComponentInChildren<ItemMB>();
        return i.dropD == null ? "" : i.dropD.title + " x" + i.count;
    }

    /// <summary>
    /// Works on any Selectable, so it covers both buttons and toggles.
    /// </summary>
    static bool Enabled(string name) => Play.Find(name).GetComponent<Selectable>().IsInteractable();

    [Fact]
    public void BackpackOpensTakesTestKeysMovesSplitsMergesTrashesAndIsFixedByTheMiningToggle()
    {
        Play.Start();
        Host.Click("BackpackButton");
        Assert.False(Backpack.isHidden);
        // Together the five test keys give stone 10, coal 9 and wood 11 in the first three of 14
        // slots.
        Host.Key("KeypadPlus");
        Host.Key("Alpha1");
        Host.Key("W");
        Host.Key("Alpha3");
        Host.Key("Q");
        Assert.Equal("Stone x10", Has("InventorySlot1"));
        Assert.Equal("Coal x9", Has("InventorySlot2"));
        Assert.Equal("Wood x11", Has("InventorySlot3"));
        Assert.Equal(14, Backpack.main.slotsGroup.GetComponentsInChildren<SlotMBInventory>().Length);

        // Dropping onto a filled slot swaps the items: coal moves to slot 1 and stone to slot 2.
        Host.Drag("InventorySlot2", "InventorySlot1");
        Assert.Equal("Coal x9", Has("InventorySlot1"));
        // Alpha2 switches language, so the hint for slot 2 shows stone in the second language.
        // Alpha1 switches back.
        Host.Key("Alpha2");
        Host.Click("InventorySlot2");
        Assert.Equal("Камень", Play.Text("Hint"));
        Host.Key("Alpha1");
        Assert.Equal("Stone", Play.Text("Hint"));

        // Split divides stone 11 into 6 kept and 5 put in the empty slot 14. Dragging back merges
        // them to 11 and empties 14.
        Host.Click("SplitButton");
        Assert.Equal("Stone x6", Has("InventorySlot2"));
        Assert.Equal("Stone x5", Has("InventorySlot14"));
        Host.Drag("InventorySlot14", "InventorySlot2");
        Assert.Equal("Stone x11", Has("InventorySlot2"));
        Assert.Equal("", Has("InventorySlot14"));

        // Trash holds the wood for a moment and is empty 2.5 seconds later. After a save and
        // restart it is still empty, and slot 2 keeps 11 stone.
        Host.Drag("InventorySlot3", "Trash");
        Assert.Equal("", Has("InventorySlot3"));
        Assert.Equal("Wood x11", Has("Trash"));
        Host.Wait(2.5f);
        Assert.Equal("", Has("Trash"));
        SaveLoad.Instance.Save();
        Play.Start(keepSave: true);
        Assert.Equal("", Has("Trash"));
        Assert.Equal("Stone x11", Has("InventorySlot2"));

        // The mining toggle fixes the backpack open, removes the backpack button and disables the
        // inventory button. A second click hides the backpack.
        Host.Click("MiningToggle");
        Assert.True(Backpack.isFixed && !Backpack.isHidden);
        Assert.Null(Play.Find("BackpackButton"));
        Assert.False(Backpack.main.inventoryButton.interactable);
        Host.Click("MiningToggle");
        Assert.True(Backpack.isHidden);
        Host.Click("BackpackButton");
        Host.Click("CloseBackpackButton");
        Assert.True(Backpack.isHidden);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StacksStopAtMaxStackSpillIntoEmptySlotsAndAFullBackpackBlinks()
    {
        Play.Start();
        // The starting colour is kept so the blink can be detected later.
        Color start = Play.Find("BackpackButton").GetComponent<Image>().color;
        // Two bonus presses stack stone to 20 and spread diamonds as 10 each into slots 12 and 14,
        // with no blink. Two more fill the backpack, and 0.3 seconds later the button colour
        // differs.
        Host.Key("KeypadPlus");
        Host.Key("KeypadPlus");
        Assert.Equal("Stone x20", Has("InventorySlot1"));
        Assert.Equal("Diamond x10", Has("InventorySlot12"));
        Assert.Equal("Diamond x10", Has("InventorySlot14"));
        Assert.Equal(start, Play.Find("BackpackButton").GetComponent<Image>().color);
        Host.Key("KeypadPlus");
        Host.Key("KeypadPlus");
        Host.Wait(0.3f);
        Assert.NotEqual(start, Play.Find("BackpackButton").GetComponent<Image>().color);
    }

    /// <summary>
    /// Callers drag by slot number, so they rely on where this one bonus press puts each item.
    /// </summary>
    static void OpenSmelterWithBonus()
    {
        Play.Start();
        Host.Key("KeypadPlus");
        Host.Click("BackpackButton");
        Host.Click("SmelterButton");
    }

    [Fact]
    public void SmelterBurnsOreWithFuelAgainAndAgainAndHandsTheProductToTheBackpack()
    {
        OpenSmelterWithBonus();
        // Ten iron ore go into the ore slot. The later drop onto the product slot is refused.
        Host.Drag("InventorySlot4", "OreSlot");
        // The product slot takes no drops: the dragged item stays where it was.
        Host.Drag("InventorySlot5", "ProductSlot");
        Assert.Equal("Iron Ore x10", Has("OreSlot"));
        // Coal as fuel starts a burn shown as 3.0 seconds.
        Host.Drag("InventorySlot2", "FuelSlot");
        Assert.Equal("3.0", Play.Text("SmelterTimer"));
        // After one burn, ore has gone from 10 to 8 and the fuel slot shows coal 8, so each burn
        // takes two ore.
        Host.Wait(3.2f);
        Assert.Equal("Iron Ore x8", Has("OreSlot"));
        Assert.Equal("Coal x8", Has("FuelSlot"));
        Assert.StartsWith("Iron Ingot x", Has("ProductSlot"));
        // Thirteen more seconds burn the other eight ore in four more burns. Five burns giving 5
        // to 10 ingots means one or two ingots per burn.
        Host.Wait(13);
        Assert.Equal("", Has("OreSlot"));
        Assert.Equal("", Has("FuelSlot"));
        ItemMB product = Play.Find("ProductSlot").GetComponentInChildren<ItemMB>();
        int made = product.count;
        Assert.InRange(made, 5, 10);
        // Clicking the product moves it to slot 8, which already held 10 iron ingots.
        Host.Click("ProductSlot");
        Assert.Equal("", Has("ProductSlot"));
        Assert.Equal("Iron Ingot x" + (10 + made), Has("InventorySlot8"));
        Host.Click("CloseSmelterButton");
        // Closing moves the panel off screen to x -1000 instead of hiding it. Reopening puts it
        // back at local y 300.
        Assert.Equal(-1000, Play.Find("SmelterPanel").transform.position.x);
        Host.Click("SmelterButton");
        Assert.Equal(300, Play.Find("SmelterPanel").transform.localPosition.y);
        Assert.Contains(Engine.Sounds, c => c.name == "productReady");
    }

    [Fact]
    public void SmelterWaitsWithoutFuelBurnsSlowerOnWeakFuelAndNeverBurnsWhatHasNoProduct()
    {
        OpenSmelterWithBonus();
        // Stone has no smelt product, so even with coal the timer stays at 0.0.
        Host.Drag("InventorySlot1", "OreSlot");
        Host.Drag("InventorySlot2", "FuelSlot");
        Host.Wait(1);
        Assert.Equal("0.0", Play.Text("SmelterTimer"));
        // Dragging the ore back returns the full stone 10.
        Host.Drag("OreSlot", "InventorySlot1");
        Assert.Equal("Stone x10", Has("InventorySlot1"));
        // New ore with no fuel also leaves the timer at 0.0.
        Host.Drag("InventorySlot5", "OreSlot");
        Host.Drag("FuelSlot", "InventorySlot2");
        Host.Wait(1);
        Assert.Equal("0.0", Play.Text("SmelterTimer"));
        // The fuel from slot 3 gives a 6.0-second burn, twice the coal time, and yields copper
        // ingots.
        Host.Drag("InventorySlot3", "FuelSlot");
        Assert.Equal("6.0", Play.Text("SmelterTimer"));
        Host.Wait(6.2f);
        Assert.StartsWith("Copper Ingot x", Has("ProductSlot"));
    }

    [Fact]
    public void CraftingFillsRequirementsAndLevelsTheSkillAndThePlayerUp()
    {
        Play.Start();
        Host.Key("KeypadPlus");
        Host.Click("BackpackButton");
        Host.Click("SkillsButton");
        // Lucky melting is disabled before the player levels up, and clicking it leaves its toggle
        // off.
        Assert.False(Enabled("Skill_luckyMelting"));
        Assert.Equal("LVL 2", Play.Text("SkillLevel#6"));
        Host.Click("Skill_luckyMelting");
        Assert.False(Play.Find("Skill_luckyMelting").GetComponent<Toggle>().isOn);

        // The inventory-slots skill shows 14 slots now and 21 next, with a stone requirement at 0.
        Host.Click("Skill_inventorySlots");
        Host.Wait(0.1f);
        Assert.Equal("ADDITIONAL CHESTS", Play.Text("SkillHeader"));
        Assert.Equal("14 ", Play.Text("CurrentValue"));
        Assert.Equal("21 ", Play.Text("NextValue"));
        Assert.Equal("Stone x0", Has("CraftSlot(Clone)"));
        // The header follows the language keys.
        Host.Key("Alpha2");
        Assert.Equal("ДОПОЛНИТЕЛЬНЫЕ ЯЩИКИ", Play.Text("SkillHeader"));
        Host.Key("Alpha1");

        // A wrong item dropped onto a requirement slot stays in the backpack.
        Host.Drag("InventorySlot2", "CraftSlot(Clone)");
        Assert.Equal("Coal x11", Has("InventorySlot2"));
        Assert.Equal("Stone x0", Has("CraftSlot(Clone)"));
        // Stone fills the requirement of three, taking slot 1 from 11 to 8, and the slot text
        // turns green at 3/3.
        Host.Drag("InventorySlot1", "CraftSlot(Clone)");
        Assert.Equal("Stone x8", Has("InventorySlot1"));
        Assert.Equal("<color=#00ff00ff>3/3</color>", Play.Find("CraftSlot(Clone)").GetComponentInChildren<ItemMB>().textGO.text);
        Assert.Equal(1, LevelCounter.Level);
        // The second requirement completes the craft. The player reaches level 2, the skill goes
        // to 1/2, the backpack grows to 21 slots and lucky melting unlocks.
        Host.Drag("InventorySlot3", "CraftSlot(Clone)#2");
        Host.Wait(0.1f);
        Assert.Equal("2", Play.Text("LevelText"));
        Assert.Equal("1/2", Play.Text("SkillLevel#4"));
        Assert.NotNull(Play.Find("LevelUpPanel"));
        Assert.Equal(21, Backpack.main.slotsGroup.GetComponentsInChildren<SlotMBInventory>().Length);
        Assert.True(Enabled("Skill_luckyMelting"));
        Assert.False(Enabled("Skill_laser2"));
        Assert.Equal("21 ", Play.Text("CurrentValue"));
        // The requirement slots now hold the next level's needs, starting with coal.
        Assert.Equal("Coal x0", Has("CraftSlot(Clone)"));

        // After the level-up panel closes, switching between skills must show the one last chosen.
        Host.Click("CloseLevelUpButton");
        Host.Wait(3);
        Host.Click("Skill_lazerCount");
        Host.Click("Skill_inventorySlots");
        Host.Wait(0.1f);
        Assert.Equal("ADDITIONAL CHESTS", Play.Text("SkillHeader"));
        Host.Click("Skill_lazerCount");
        Host.Wait(0.1f);
        // The same two drags level the lazer-count skill. The player reaches level 3, the laser
        // aim gets 4 hits, and a second later the level-up has lowered the music to 0.2.
        Host.Drag("InventorySlot1", "CraftSlot(Clone)");
        Host.Drag("InventorySlot3", "CraftSlot(Clone)#2");
        Host.Wait(0.1f);
        Assert.Equal(3, LevelCounter.Level);
        Host.Wait(1);
        Assert.Equal(0.2f, SoundManager.instance.Music.volume, 3);
        Assert.Equal(4, Object.FindObjectOfType<LaserAim>().hitsN);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Joins the wheel's chance labels in order.
    /// </summary>
    static string Wheel() => string.Join(",", Play.Find("Chances").GetComponentsInChildren<ChanceSample>().Select(c => c.text.text));

    [Fact]
    public void WheelSpinsForGoldPaysTheRewardByChanceAndChangesItsOfferInTime()
    {
        Play.Start();
        Host.Click("RouletteButton");
        Host.Wait(0.1f);
        // The offer at start.
        Assert.Equal("10,10,10,5", Wheel());
        int gold = GoldCounter.Gold;
        // Only the first click spins. A spin costs 50, as the gold test shows, so the click made
        // during the spin takes nothing.
        Host.Click("SpinButton");
        Host.Click("SpinButton");
        Assert.Equal(gold - 50, GoldCounter.Gold);
        Assert.Null(Play.Find("RewardButton"));
        Host.Wait(2.5f);
        // The reward follows the roll: below 0.4 stone, below 0.7 coal, below 0.9 wood, otherwise
        // iron ore. For example, 0.75 gives "Wood x10", so the count label reads "10".
        float r = Roulette.instance.random;
        string won = r < 0.4f ? "Stone x10" : r < 0.7f ? "Coal x10" : r < 0.9f ? "Wood x10" : "Iron Ore x5";
        Assert.Equal(won.Split('x')[1], Play.Text("RewardCount"));
        Assert.NotEqual(0, Play.Find("RouletteArrow").transform.rotation.z);
        // Taking the reward puts it into slot 1 and disables the button.
        Host.Click("RewardButton");
        Assert.Equal(won, Has("InventorySlot1"));
        Assert.False(Enabled("RewardButton"));

        // The offer icon appears only after 120 seconds, and the wheel then shows a new set of
        // chances.
        Host.Click("CloseRouletteButton");
        Assert.Null(Play.Find("OfferIcon"));
        Host.Wait(120);
        Assert.NotNull(Play.Find("OfferIcon"));
        Host.Click("RouletteButton");
        Host.Wait(0.1f);
        Assert.Equal("20,10,10,1", Wheel());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ARewardThatDoesNotFitStaysOnTheButtonWithASound()
    {
        Play.Start();
        // Four bonus presses fill the backpack so the reward cannot fit.
        for (int i = 0; i < 4; i++) Host.Key("KeypadPlus");
        Host.Click("RouletteButton");
        Host.Click("SpinButton");
        Host.Wait(2.5f);
        string count = Play.Text("RewardCount");
        Engine.Sounds.Clear();
        // The reward stays on the button, the button stays enabled, and both no-space sounds play.
        Host.Click("RewardButton");
        Assert.Equal(count, Play.Text("RewardCount"));
        Assert.True(Enabled("RewardButton"));
        Assert.Contains(Engine.Sounds, c => c.name == "slotNoSpace");
        Assert.Contains(Engine.Sounds, c => c.name == "BackpackFull");
    }

    [Fact]
    public void GoldLabelsShowTheSavedGoldAndPriceButtonsNeedAndTakeIt()
    {
        Play.Start();
        Assert.Equal(SaveLoad.Instance.loadingData.levelData.gold.ToString(), Play.Text("GoldText"));
        Host.Click("RouletteButton");
        // At 40 gold the spin is disabled, and clicking it leaves the saved gold unchanged.
        GoldCounter.Gold = 40;
        Assert.Equal("40", Play.Text("GoldText"));
        Assert.False(Enabled("SpinButton"));
        Host.Click("SpinButton");
        Assert.Equal(40, SaveLoad.Instance.loadingData.levelData.gold);
        // The bonus adds 10, reaching 50, the price of one spin, and the spin takes the gold to 0.
        Host.Key("KeypadPlus");
        Assert.Equal("50", Play.Text("GoldText"));
        Assert.True(Enabled("SpinButton"));
        Host.Click("SpinButton");
        Assert.Equal("0", Play.Text("GoldText"));
        Assert.False(Enabled("SpinButton"));
    }
}
