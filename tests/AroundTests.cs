/*
 * End-to-end tests that run the whole game through Play and Host. Each test starts a game, acts
 * through clicks, drags, keys and timed waits, and then checks scene names, UI text, static
 * singletons, the save file, and the sounds and errors Engine collects. Calling Play.Start with
 * keepSave: true reuses the same data folder, so tests that quit and start again can check what
 * the save carried over. Environment variables stay set for the whole process, so tests that set
 * them clear them again in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AroundTests
{
    /// <summary>
    /// True when Play.Find returns an object for the name. The tests use this to check whether a
    /// panel or button is currently there.
    /// </summary>
    static bool On(string name) => Play.Find(name) != null;
    /// <summary>
    /// Throws if no object has the name or it has no Button, so call it only on buttons that exist
    /// at that moment.
    /// </summary>
    static bool Usable(string name) => Play.Find(name).GetComponent<Button>().IsInteractable();
    /// <summary>
    /// Depends on the DataPath that Play.Start last chose, so read it only after the game has
    /// started.
    /// </summary>
    static string SaveFile => Path.Combine(Play.DataPath, "PlayerProgress1.data");

    [Fact]
    public void LoadingFillsTheBarThenOpensMain()
    {
        // Play.Start already waits until Main runs. Host.Boot then starts the game again, so the
        // Loading scene can be seen just after boot.
        Play.Start();
        Host.Boot();
        // The short wait lands while Loading is still active, yet the bar must already be above
        // zero.
        Host.Wait(0.04f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.True(Play.Find("LoadingBar").GetComponent<Scrollbar>().size > 0);
        // Half a second after boot, loading is over and Main is active.
        Host.Wait(0.5f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ProgressComesBackOnTheNextStart()
    {
        Play.Start();
        // Dragging from the playground to 2,8 aims and fires. The six-second wait lets the shot
        // finish, so the score reads 2/2 after the restart.
        Host.Drag("Playground", "2,8");
        Host.Wait(6);
        Host.Click("OptionsButton");
        Host.Click("SfxToggle");
        Host.Click("LanguageButton2");
        // Each block is recorded as position plus hp, and the list is sorted so the later
        // comparison does not depend on the order FindObjectsOfType returns.
        string blocks = string.Join(";", UnityEngine.Object.FindObjectsOfType<BlockMB>().Select(b => b.transform.position + "" + b.hp).OrderBy(s => s));
        // Only non-empty slots are recorded, each as slot id, item title and count.
        string items = string.Join(";", Backpack.main.slots.Where(s => s.item.count > 0).Select(s => s.id + s.item.dropD.title + s.item.count));
        Vector3 turret = Turret.instance.transform.position;
        // A non-default HP of 7 must survive the restart.
        HPBar.hpBarInstance.HP = 7;
        // Quitting and starting with keepSave reuses the same DataPath, so the new run loads what
        // the old one wrote.
        Application.Quit();
        Play.Start(keepSave: true);
        Assert.Equal("2/2", Play.Text("ScoreText"));
        // LanguageButton2 picked the second language, so the wave title must come back in it.
        Assert.Equal("Волна:", Play.Text("WaveTitle"));
        Assert.Equal("7", Play.Text("HPText"));
        Assert.Equal(turret, Turret.instance.transform.position);
        Assert.Equal(blocks, string.Join(";", UnityEngine.Object.FindObjectsOfType<BlockMB>().Select(b => b.transform.position + "" + b.hp).OrderBy(s => s)));
        Assert.Equal(items, string.Join(";", Backpack.main.slots.Where(s => s.item.count > 0).Select(s => s.id + s.item.dropD.title + s.item.count)));
        Host.Click("OptionsButton");
        // SfxToggle was clicked once before the restart, so it must load as off.
        Assert.False(Play.Find("SfxToggle").GetComponent<Toggle>().isOn);
        // With every block destroyed and saved, the third run must start with an empty field.
        Play.ClearField();
        Application.Quit();
        Play.Start(keepSave: true);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BlockMB>());
    }

    [Fact]
    public void SavesOnFocusLossPauseAndEvery90Seconds()
    {
        Play.Start();
        // Right after start no save file exists yet.
        Assert.False(File.Exists(SaveFile));
        // Gaining focus and unpausing must not write a save.
        Engine.Focus(true);
        Engine.Pause(false);
        Assert.False(File.Exists(SaveFile));
        // Losing focus writes the save.
        Engine.Focus(false);
        Assert.True(File.Exists(SaveFile));
        // The file is deleted between checks, so each trigger shows up on its own.
        File.Delete(SaveFile);
        Engine.Pause(true);
        Assert.True(File.Exists(SaveFile));
        File.Delete(SaveFile);
        // 89 seconds later no periodic save has happened yet; 1.5 more seconds cross the 90-second
        // interval.
        Host.Wait(89);
        Assert.False(File.Exists(SaveFile));
        Host.Wait(1.5f);
        Assert.True(File.Exists(SaveFile));
    }

    [Fact]
    public void RestartProgressWipesTheSaveAndStartsFresh()
    {
        Play.Start();
        Host.Drag("Playground", "2,8");
        Host.Wait(6);
        // HP 0 plus a pause leaves a dead, paused run that the restart must clear.
        HPBar.hpBarInstance.HP = 0;
        // Pausing writes a save, so a file exists that RestartProgress must then delete.
        Engine.Pause(true);
        Host.Click("OptionsButton");
        // Effects are switched off here; the drag sound at the end shows the restart turned them
        // back on.
        Host.Click("SfxToggle");
        Host.Click("RestartProgressButton");
        Assert.False(File.Exists(SaveFile));
        Host.Wait(1);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("1/1", Play.Text("ScoreText"));
        Assert.False(LevelManager.isDead);
        // A fresh turret stands at x 4.
        Assert.Equal(new Vector3(4, 0, 0), Turret.instance.transform.position);
        Assert.DoesNotContain(Backpack.main.slots, s => s.item.count > 0);
        // The list is cleared so that only sounds from the next drag count.
        Engine.Sounds.Clear();
        Host.Drag("InventorySlot1", "InventorySlot2");
        Assert.NotEmpty(Engine.Sounds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EscapeClosesPanelsInOrderThenTogglesQuit()
    {
        Play.Start();
        // None of these panels is open at start.
        Assert.False(On("OptionsPanel") || On("QuitPanel") || On("ScorePanel") || On("SkillsPanel") || On("CreditsPanel") || On("SkipPanel"));
        Host.Click("OptionsButton");
        Host.Click("CreditsButton");
        // Escape closes only the top panel: Credits goes first and Options stays.
        Host.Key("Escape");
        Assert.True(On("OptionsPanel") && !On("CreditsPanel"));
        Host.Key("Escape");
        Assert.False(On("OptionsPanel"));
        // The mining toggle fixes the backpack open and hides the next-wave button. Escape then
        // releases and hides the backpack and brings the button back.
        Host.Click("MiningToggle");
        Assert.True(Backpack.isFixed && !On("NextWaveButton"));
        Host.Key("Escape");
        Assert.True(Backpack.isHidden && !Backpack.isFixed && On("NextWaveButton"));
        // An open backpack is closed by Escape before another Escape can open the quit panel.
        Host.Click("BackpackButton");
        Host.Key("Escape");
        Assert.True(Backpack.isHidden && !On("QuitPanel"));
        Host.Key("Escape");
        Assert.True(On("QuitPanel"));
        // Escape closes the quit panel. One more Escape opens it again, so ExitButton can be
        // clicked.
        Host.Key("Escape");
        Assert.False(On("QuitPanel"));
        Host.Key("Escape");
        Host.Click("ExitButton");
        // Exiting asks the engine to quit, and the save file exists by then.
        Assert.True(Engine.QuitRequested && File.Exists(SaveFile));
    }

    [Fact]
    public void AbilityButtonsOnlyWhileReadyAndNextWaveButton()
    {
        Play.Start();
        Host.Drag("Playground", "2,8");
        // 0.2 seconds after the shot the balls are still flying.
        Host.Wait(0.2f);
        Assert.Equal(TurretStates.Shooting, Turret.instance.turretState);
        // The backpack button cannot be used while the turret is shooting.
        Assert.False(Usable("BackpackButton"));
        Host.Click("NextWaveButton");
        Assert.False(Usable("NextWaveButton"));
        Host.Wait(2);
        Assert.Equal(TurretStates.Ready, Turret.instance.turretState);
        Assert.True(Usable("BackpackButton") && Usable("NextWaveButton"));
        Assert.Equal("2/2", Play.Text("ScoreText"));
        Host.Click("OptionsButton");
        // RestartLevel reloads Main, and the score moves on to 3/3 instead of going back.
        Host.Click("RestartLevelButton");
        Host.Wait(1);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("3/3", Play.Text("ScoreText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TestingKeysAndTheHiddenTestPanel()
    {
        Play.Start();
        // Z advances one wave at once. R advances another after a short wait.
        Host.Key("Z");
        Assert.Equal("2/2", Play.Text("ScoreText"));
        Host.Key("R");
        Host.Wait(0.1f);
        Assert.Equal("3/3", Play.Text("ScoreText"));
        Host.Click("RouletteButton");
        // Space spins the open roulette, and three seconds later it has stopped and shows the
        // reward button.
        Host.Key("Space");
        Host.Wait(3);
        Assert.True(On("RewardButton"));
        // Nine clicks on TestButton do not open the testing panel; the tenth does.
        for (int i = 0; i < 9; i++) Host.Click("TestButton");
        Assert.False(On("TestingPanel"));
        Host.Click("TestButton");
        Assert.True(On("TestingPanel"));
        // While the panel is open, a GUI label ending in fps) is drawn.
        Assert.Contains(Engine.GuiLabels, l => l.EndsWith("fps)"));
        // Auto waves run for 1.1 seconds and are then switched off. After one more second the
        // score has gone from 3/3 to 7/7.
        Host.Click("AutoWavesToggle");
        Host.Wait(1.1f);
        Host.Click("AutoWavesToggle");
        Host.Wait(1);
        Assert.Equal("7/7", Play.Text("ScoreText"));
        // With testing off, Alpha1 must not add items, so the total held stays the same.
        Game.instance.isTesting = false;
        int held = Backpack.main.slots.Sum(s => s.item.count);
        Host.Key("Alpha1");
        Assert.Equal(held, Backpack.main.slots.Sum(s => s.item.count));
    }

    [Fact]
    public void MusicAndEffectsFollowTheirToggles()
    {
        Play.Start();
        AudioSource music = SoundManager.instance.Music;
        Assert.True(music.isPlaying);
        Assert.Equal("Music1", music.clip.name);
        // After 60 seconds the track has moved from Music1 to Music2 at full volume.
        Host.Wait(60);
        Assert.Equal("Music2", music.clip.name);
        Assert.Equal(1, music.volume);
        Host.Click("SkillsButton");
        GameObject levelUp = UnityEngine.Object.FindObjectOfType<CraftPanel>().levelUpPanel;
        // An active level-up panel lowers the music to 0.2, and eight seconds later the volume is
        // back at 1.
        levelUp.SetActive(true);
        Assert.Equal(0.2f, music.volume, 3);
        Host.Wait(8);
        Assert.Equal(1, music.volume);
        // Escape closes the level-up panel.
        Host.Key("Escape");
        Assert.False(levelUp.activeSelf);
        Host.Click("OptionsButton");
        Host.Click("MusicToggle");
        Host.Click("SfxToggle");
        // Half a second after MusicToggle the music has stopped.
        Host.Wait(0.5f);
        Assert.False(music.isPlaying);
        Engine.Sounds.Clear();
        // With effects off, a slot drag plays no sound.
        Host.Drag("InventorySlot1", "InventorySlot2");
        Assert.Empty(Engine.Sounds);
        Application.Quit();
        // Both toggles load as off after a restart. Switching effects on again makes drags
        // audible.
        Play.Start(keepSave: true);
        Assert.False(SoundManager.instance.Music.isPlaying);
        Assert.False(SoundManager.instance.sfxToggle.toggle);
        Host.Click("OptionsButton");
        Host.Click("SfxToggle");
        Engine.Sounds.Clear();
        Host.Drag("InventorySlot1", "InventorySlot2");
        Assert.NotEmpty(Engine.Sounds);
    }

    [Fact]
    public void PlayGamesSignInFailsOfflineThenConnectsAndReports()
    {
        // PLAY_GAMES_OFFLINE makes sign-in fail for this block. It is cleared in finally, even if
        // an assert throws.
        Environment.SetEnvironmentVariable("PLAY_GAMES_OFFLINE", "1");
        try
        {
            Play.Start();
            Host.Click("OptionsButton");
            Host.Click("ConnectButton");
            // A failed sign-in keeps the connect button, shows no Play panel, and the wave from Z
            // reports no score.
            Assert.True(On("ConnectButton") && !On("GooglePlayPanel"));
            Host.Key("Z");
            Assert.Empty(PlayGamesPlatform.Instance.Scores);
        }
        finally { Environment.SetEnvironmentVariable("PLAY_GAMES_OFFLINE", null); }
        // With the variable cleared, the same button signs in and is replaced by the Play panel.
        Host.Click("ConnectButton");
        Assert.True(On("GooglePlayPanel") && !On("ConnectButton"));
        Host.Click("LeaderboardButton");
        Assert.Equal("true", Play.Text("LeaderLabel"));
        Host.Click("AchievementsButton");
        // 18 more presses on top of wave 2 reach wave 20. The leaderboard gets 20 and the
        // achievement reaches 100.
        for (int i = 0; i < 18; i++) Host.Key("Z");
        Assert.Equal(20, PlayGamesPlatform.Instance.Scores[GPGSIds.leaderboard_hard_working_miner]);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements[GPGSIds.achievement_junior_miner]);
    }

    [Fact]
    public void RewardedAdsRefillSpinStormAndTheirFailures()
    {
        Play.Start();
        for (int i = 0; i < 3; i++) Host.Key("Z");
        // HP 3 and an 11-second wait leave protection 5 gone. The refill ad then sets HP to 8 and
        // brings protections 5 and 7 back.
        HPBar.hpBarInstance.HP = 3;
        Host.Wait(11);
        Assert.False(On("Protection5"));
        Host.Click("RefillAdButton");
        Assert.Equal("8", Play.Text("HPText"));
        Assert.True(On("Protection5") && On("Protection7"));
        int blocks = UnityEngine.Object.FindObjectsOfType<BlockMB>().Length;
        // Within two seconds the storm has removed some blocks.
        Host.Click("StormAdButton");
        Host.Wait(2);
        Assert.True(UnityEngine.Object.FindObjectsOfType<BlockMB>().Length < blocks);
        // A storm whose blocks the balls break while it waits ends instead of hanging the game.
        Host.Wait(3);
        // With no caves and at least five blocks per row, three waves fill the field before the
        // storm is called.
        BlockCreator.instance.cavePercent = 0;
        BlockCreator.instance.minBlocksCount = 5;
        for (int i = 0; i < 3; i++) Host.Key("Z");
        Host.Click("StormAdButton");
        // Clearing the field right after the storm starts leaves it nothing to hit.
        Play.ClearField();
        // The wait runs on a background thread, so a storm that never ends fails the 20-second
        // Join instead of blocking the test run.
        var frames = new System.Threading.Thread(() => Host.Wait(1)) { IsBackground = true };
        frames.Start();
        Assert.True(frames.Join(20000));
        Assert.Empty(Engine.Errors);
        Host.Click("RouletteButton");
        Host.Click("SpinAdButton");
        Host.Wait(3);
        Assert.True(On("RewardButton"));
        try
        {
            // UNITY_ADS_RESULT picks the ad outcome and is cleared in finally.
            Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", "Skipped");
            Host.Click("RefillAdButton");
            // A skipped ad shows SkipPanel and leaves HP at 8.
            Assert.True(On("SkipPanel") && Play.Text("HPText") == "8");
            Host.Click("SpinAdButton");
            // After a skipped spin ad is closed, the spin button can still be used.
            Host.Click("CloseSkipButton");
            Assert.True(Usable("SpinButton"));
            // A failed ad shows ErrorPanel.
            Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", "Failed");
            Host.Click("StormAdButton");
            Assert.True(On("ErrorPanel"));
            // While ads report not ready, both ad buttons are disabled after three seconds. Once
            // the variable is cleared, three more seconds re-enable refill.
            Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", "NotReady");
            Host.Wait(3);
            Assert.False(Usable("RefillAdButton") || Usable("StormAdButton"));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", null); }
        Host.Wait(3);
        Assert.True(Usable("RefillAdButton"));
    }

    [Fact]
    public void TheChestSpriteButtonOpensTheBackpackAndComesBackUnpressed()
    {
        Play.Start();
        SpriteRenderer chest = Play.Find("DropCatcher").GetComponent<SpriteRenderer>();
        Sprite original = chest.sprite;
        Host.Click("DropCatcher");
        Assert.False(Backpack.isHidden);
        Assert.Same(original, chest.sprite);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PublicHelpers()
    {
        // OnBeforeSerialize copies the entries into private lists. Clear empties the dictionary,
        // and OnAfterDeserialize rebuilds it from those lists.
        var d = new SerializableDictionary<string, int> { ["a"] = 1, ["b"] = 2 };
        d.OnBeforeSerialize();
        d.Clear();
        d.OnAfterDeserialize();
        Assert.Equal(2, d["b"]);
        // The private keys list is read by reflection so the test can make the lists unequal.
        var keys = (List<string>)typeof(SerializableDictionary<string, int>).GetField("keys", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d);
        d.OnBeforeSerialize();
        // An extra key with no matching value makes deserialization throw Exception.
        keys.Add("c");
        Assert.Throws<Exception>(() => d.OnAfterDeserialize());
        // SuccessWithStale counts as success; Timeout does not.
        Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.SuccessWithStale));
        Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Timeout));
    }
}
