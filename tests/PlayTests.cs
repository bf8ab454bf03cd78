// Waves, aiming and shooting, blocks, power-ups and the HP bar, played through the host.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Unity's null check filters out destroyed blocks.
    /// </summary>
    static List<GameObject> Blocks => BlockCreator.instance.blocks.Where(b => b != null).ToList();
    /// <summary>
    /// Uses the second block kind and puts the same HP into both initialHp and Hp, so crack
    /// fractions start from full.
    /// </summary>
    static BlockMB NewBlock(float x, float y, int hp)
    {
        BlockMB b = Make(BlockCreator.instance.blockSample, x, y).GetComponent<BlockMB>();
        b.blockD = Content.Blocks.order[1];
        b.initialHp = hp;
        b.Hp = hp;
        return b;
    }
    // New things move one row down on their first frames, as a freshly spawned row does.
    static GameObject Make(GameObject sample, float x, float y) => UnityEngine.Object.Instantiate(sample, new Vector3(x, y + 1, 0), Quaternion.identity);

    // Holds the drag on the playground at a world point, as the player aims before letting go.
    static PointerEventData Aim(float x, float y)
    {
        // Lists the playground as hovered so the drag is taken as made on it.
        var data = new PointerEventData { hovered = new List<GameObject> { Play.Find("Playground") } };
        Playground.instance.OnBeginDrag(data);
        Host.SetMouse(new Vector3(x, y, 0));
        Playground.instance.OnDrag(data);
        Host.Wait(0.1f);
        return data;
    }

    [Fact]
    public void NextWaveSpawnsACaveRowMovesAllDownAndReportsWave20()
    {
        Play.Start();
        BlockCreator creator = BlockCreator.instance;
        // Caves with the second cave, and a 100 percent power-up chance limited to the fourth
        // power-up, make the new row predictable.
        creator.caveState = BlockCreator.CaveStates.Caves;
        creator.choosenCave = Content.Caves[1];
        creator.powerUpPercent = 100;
        creator.powerUps = new[] { creator.powerUps[3] };
        var firstRow = Blocks.ToList();
        // Wave 19 means the next wave is 20, which sends the leaderboard score and completes the
        // achievement.
        LevelManager.WaveLevel = 19;
        Host.Click("NextWaveButton");
        Host.Wait(1);
        // The old row ends at y 6. The new row at y 7 has blocks at odd x and exactly one power-up
        // at an even x.
        Assert.All(firstRow, b => Assert.Equal(6, b.transform.position.y));
        var row = Blocks.Where(b => b.transform.position.y == 7).ToList();
        Assert.Equal(new float[] { 1, 3, 5, 7 }, row.Where(b => b.GetComponent<BlockMB>()).Select(b => b.transform.position.x).OrderBy(x => x));
        Assert.Single(row, b => b.GetComponent<BlockMB>() == null && b.transform.position.x % 2 == 0);
        Assert.Equal("20/20", Play.Text("ScoreText"));
        var games = GooglePlayGames.PlayGamesPlatform.Instance;
        Assert.Equal(100, games.Achievements[GPGSIds.achievement_junior_miner]);
        Assert.Equal(20, games.Scores[GPGSIds.leaderboard_hard_working_miner]);
        Assert.Equal(new Vector3(4, 0, 0), Turret.instance.transform.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AimLineFollowsTheBallsAndTheTurretRollsToWhereTheFirstLanded()
    {
        Play.Start();
        // An empty field lets the aim line meet only walls.
        Play.ClearField();
        PointerEventData data = Aim(1.5f, 8);
        LineRenderer line = Play.Find("LaserAim").GetComponent<LineRenderer>();
        // Skips the line's first point, so only bounce points are compared.
        var aim = Enumerable.Range(1, line.positionCount - 1).Select(i => (Vector2)line.GetPosition(i)).ToList();
        Playground.instance.OnDrop(data);
        Playground.instance.OnEndDrag(data);
        Host.Wait(0.1f);
        Assert.Equal("5/4", Play.Text("BulletCounter"));
        Assert.Null(Play.Find("BotPanel"));
        BulletBall ball = Turret.instance.bulletBalls[0];
        var path = new List<Vector2>();
        // Records each new hit point of the first ball every 0.02 seconds, for at most 300 steps.
        // The points must match the aim line within 0.01.
        for (int i = 0; i < 300 && ball.ballState == BallStates.Shooting; i++)
        {
            if (path.Count == 0 || path[^1] != ball.hit.point) path.Add(ball.hit.point);
            Host.Wait(0.02f);
        }
        Assert.Equal(aim.Count, path.Count);
        for (int i = 0; i < aim.Count; i++) Assert.True((aim[i] - path[i]).magnitude < 0.01f, aim[i] + " vs " + path[i]);
        Host.Wait(3);
        // The turret rolls to the x where the first ball landed.
        Assert.Equal(new Vector3(path[^1].x, 0, 0), Turret.instance.transform.position);
        Assert.Equal("2/2", Play.Text("ScoreText"));
        Assert.Equal("5/5", Play.Text("BulletCounter"));
        Assert.NotNull(Play.Find("BotPanel"));

        // Into the inner corner of the left wall and the ceiling: the balls come back and the next wave starts.
        Play.ClearField();
        Host.Drag("Playground", "0.5,9");
        Host.Wait(5);
        Assert.Equal("3/3", Play.Text("ScoreText"));
    }

    [Fact]
    public void LaserModuleBurnsTheAimedBlocksAndBallsHurtByKind()
    {
        Play.Start();
        Play.ClearField();
        // Laser2 at level 1 in the save data turns the laser module on.
        SaveLoad.Instance.loadingData.abilitiesData.Find(a => a.idIndex == (int)AbilityType.laser2).level = 1;
        BlockMB aimed = NewBlock(2, 6, 50), aside = NewBlock(6, 6, 50);
        Host.Wait(0.5f);
        // The shot at 2,6 burns 10 HP off the aimed block and leaves the other one at 50.
        Host.Drag("Playground", "2,6");
        Assert.Equal(40, aimed.hp);
        Assert.Equal(50, aside.hp);

        BulletBall ball = Turret.instance.bulletBalls[1];
        // A critical hit takes 2 HP, from 50 to 48.
        ball.IsCritical = true;
        aside.OnHit(ball);
        Assert.Equal("48", aside.textHp.text);
        ball.IsCritical = false;
        // A storm ball destroys the block, and after the next frame Unity's null check reports it
        // gone.
        ball.IsLightingStorm = true;
        aside.OnHit(ball);
        Host.Wait(0.1f);
        Assert.False(aside);
    }

    [Fact]
    public void BlocksCrackDropIntoTheBackpackAndHurtThePlatform()
    {
        Play.Start();
        Play.ClearField();
        BlockMB block = NewBlock(3, 5, 8);
        // 5 of 8 HP, 62.5 percent, shows only the 75 percent cracks.
        block.Hp = 5;
        Assert.Equal(new[] { true, false, false }, new[] { block.cracks75.enabled, block.cracks50.enabled, block.cracks25.enabled });
        BulletBall golden = Turret.instance.bulletBalls[0];
        // A golden ball breaking the last HP puts two coal in the backpack and makes two drop
        // objects that disappear within two seconds.
        golden.IsGolden = true;
        block.Hp = 1;
        block.OnHit(golden);
        Assert.Equal(2, Backpack.main.slots.Sum(s => s.item.dropD == Content.Item("Coal") ? s.item.count : 0));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Drop>().Length);
        Host.Wait(2);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Drop>());
        Assert.Contains(Engine.Sounds, c => c.name.StartsWith("Catch"));

        // A block at y 2 hits the platform on the next wave. HP drops to 9 and protection 9 starts
        // breaking, with no score panel.
        NewBlock(3, 2, 5);
        Host.Wait(0.5f);
        Host.Click("NextWaveButton");
        Assert.Equal("9", Play.Text("HPText"));
        Assert.True(Play.Find("Protection9").GetComponent<TurretProtection>().isDestroying);
        Assert.Null(Play.Find("ScorePanel"));

        // Hits, a refill, then hits again: the run goes on while the HP bar shows HP.
        for (int x = 1; x <= 5; x++) NewBlock(x, 2, 5);
        Host.Wait(1.5f);
        Host.Click("NextWaveButton");
        Host.Wait(1.5f);
        // After the five hits, the refill brings HP back to 9.
        Host.Click("RefillAdButton");
        Assert.Equal("9", Play.Text("HPText"));
        // Four more hits take HP from 9 to 5, one each, and the run goes on.
        for (int x = 1; x <= 4; x++) NewBlock(x, 2, 5);
        Host.Wait(1.5f);
        Host.Click("NextWaveButton");
        Assert.Equal("5", Play.Text("HPText"));
        Assert.False(LevelManager.isDead);

        // At 1 HP, two hits kill the run and show the score panel.
        HPBar.hpBarInstance.HP = 1;
        NewBlock(4, 2, 5);
        NewBlock(5, 2, 5);
        Host.Wait(1.5f);
        Host.Click("NextWaveButton");
        Assert.True(LevelManager.isDead);
        Assert.NotNull(Play.Find("ScorePanel"));
        // An error in a handler that a click reaches is logged, and the game goes on.
        Assert.Equal("clicked RefillAdButton", Host.Click("RefillAdButton"));
    }

    [Fact]
    public void ADropWithNoRoomWaitsForADragThatFreesASlot()
    {
        Play.Start();
        Play.ClearField();
        // Far more stone than fits fills every slot, and left reports the rest.
        Backpack.main.AddItem(Content.Item("Stone"), 100000, out int left);
        Assert.True(left > 0);
        // Breaking a 1-HP block makes a coal drop with nowhere to go, so it waits flagged
        // outOfSpace.
        NewBlock(3, 5, 1).DestroyVisual();
        Host.Wait(2);
        Drop drop = UnityEngine.Object.FindObjectOfType<Drop>();
        Assert.True(drop.outOfSpace);
        Host.Click("BackpackButton");
        // Trashing slot 1 frees room, and the waiting drop lands there as coal.
        Host.Drag("InventorySlot1", "Trash");
        Host.Wait(1);
        Assert.False(drop);
        Assert.Equal(Content.Item("Coal"), Play.Find("InventorySlot1").GetComponent<SlotMB>().item.dropD);
    }

    [Fact]
    public void PowerUpsAddABallTurnTheBallAndLightOrBlowUpBlocks()
    {
        Play.Start();
        Play.ClearField();
        GameObject[] ups = BlockCreator.instance.powerUps;
        // Power-ups 0 and 2 stand at x 4 under a 100-HP block. After the shot the turret has one
        // power-up HP, the block is gone, and later six balls are counted.
        Make(ups[0], 4, 3);
        Make(ups[2], 4, 4);
        BlockMB strong = NewBlock(4, 7, 100);
        Host.Wait(0.5f);
        Host.Drag("Playground", "4,8");
        Host.Wait(1);
        Assert.Equal(1, Turret.instance.PowerUpHP);
        Assert.False(strong);
        Assert.Contains(Engine.Sounds, c => c.name == "Lighting");
        Assert.Contains(Engine.Sounds, c => c.name == "Shot");
        Host.Wait(5);
        Assert.Equal("6/6", Play.Text("BulletCounter"));

        GameObject directional = Make(ups[1], 4, 3);
        Host.Wait(0.5f);
        BulletBall ball = Turret.instance.bulletBalls[0];
        // Six hits on the directional power-up must turn an upward ball away from straight up at
        // least once.
        ball.SetDirection(Vector3.up);
        Assert.Contains(Enumerable.Range(0, 6).Select(_ => { directional.GetComponent<PowerUp>().OnHit(ball); return ball.direction; }), d => d != Vector2.up);

        DynamitMB dynamite = Make(ups[3], 3, 5).GetComponent<DynamitMB>();
        BlockMB near = NewBlock(4, 5, 10);
        Host.Wait(0.5f);
        // The dynamite at 0 HP takes 5 off the 10-HP block next to it.
        dynamite.Hp = 0;
        Assert.Equal(5, near.hp);
    }

    [Fact]
    public void HpBarShrinksRecoloursAndBlinksTheRefillUnderAThird()
    {
        Play.Start();
        Image bar = Play.Find("HPBar").GetComponent<Image>();
        Image refill = Play.Find("RefillAdButton").GetComponent<Image>();
        // HP 4 evaluates the gradient at 0.4, so the bar works on a 10-HP scale. The refill button
        // is still white.
        HPBar.hpBarInstance.HP = 4;
        Host.Wait(1);
        Assert.Equal(200, bar.rectTransform.sizeDelta.x, 3);
        Assert.Equal(HPBar.hpBarInstance.gradient.Evaluate(0.4f), bar.color);
        Assert.Equal(Color.white, refill.color);
        // HP 3 is below a third of 10, so the refill button starts to blink.
        HPBar.hpBarInstance.HP = 3;
        Host.Wait(1);
        Assert.NotEqual(Color.white, refill.color);
    }
}
