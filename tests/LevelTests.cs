using System.Text.RegularExpressions;
using UnityEngine;
using static HostRun;
using static InProcess;

/// <summary>
/// Campaign level 1-1 (scene Level_1_0) through the host; in-process on the host's scene, the rules
/// of waves, kills and the result.
/// </summary>
public class LevelTests
{
    static string Play(HostRun run, params string[] commands) => run.Play("Level_1_0", Start.Concat(commands).ToArray());

    [Fact]
    public void TheStartDoesNotOpenALevelTheSaveHasLocked()
    {
        using var run = new HostRun();
        Assert.Equal("Level_3_1 is locked", run.Play("Level_3_1", "wait 1").Trim());
    }

    [Fact]
    public void MissionTipsShowAtLoadAndATouchClosesThem()
    {
        using var run = new HostRun();
        string[] screens = run.Play("Level_1_0", "wait 1", "screen", "touch", "wait 1", "screen").Split("screen of Level_1_0:");
        Assert.Contains("label MissionStage: 1-1", screens[1]);
        Assert.Contains("label MissionText: Campaign", screens[1]);
        Assert.DoesNotContain("MissionText", screens[2]);
        Assert.Contains("label HP: HP 100", screens[2]);
    }

    [Fact]
    public void EnemiesComeInTheFirstWaveAndTheirShotsLowerThePlayersHp()
    {
        using var run = new HostRun();
        string output = Play(run, "wait 15", "screen");
        Assert.Contains("wave 1/4: 4 npc", output);
        Assert.Contains("label Wave: Wave 1/4", output);
        int hp = int.Parse(Regex.Match(output, @"label HP: HP (\d+)").Groups[1].Value);
        Assert.InRange(hp, 1, 99);
    }

    [Fact]
    public void AimingAtAnEnemysBodyHurtsItAndAHeadShotKillsItAsOneKill()
    {
        using var run = new HostRun();
        // The third enemy, a rifleman with 100 HP, stands at (2, 0, 20): its body and head on screen.
        string output = Play(run, "wait 12", "touch 535 341", "tap ButtonFire", "wait 1", "touch 535 366", "tap ButtonFire", "wait 1");
        Assert.Matches(@"now HP: [\d.]+,damageCount = [\d.]+,hurt_kind:Gun", output);
        Assert.Contains("hurt_kind:HeadShot", output);
        Assert.Contains("killNpc character_01(Clone) head shot, kills 1, head shots 1", output);
    }

    [Fact]
    public void InRelativeControlATouchLeavesTheCrosshairAndADragMovesItByTheDragScaledByTheSensitivity()
    {
        using var run = new HostRun();
        // Relative at sensitivity 10: twice the drag, from the centre (480, 320) to the rifleman's body, then to its head.
        run.Seed(("GameSettings", "0,10"));
        string output = Play(run, "wait 12", "touch 535 366", "drag 100 100 127.5 110.5", "tap ButtonFire", "wait 1", "drag 0 0 0 12.5", "tap ButtonFire", "wait 1");
        Assert.Matches(@"now HP: [\d.]+,damageCount = [\d.]+,hurt_kind:Gun", output);
        Assert.Contains("killNpc character_01(Clone) head shot, kills 1, head shots 1", output);
    }

    [Fact]
    public void EachShotTakesABulletAndAReloadRefillsTheClipFromTheRest()
    {
        using var run = new HostRun();
        string[] screens = Play(run, "wait 2", "tap ButtonFire", "wait 1", "screen", "tap ButtonReload", "wait 3", "screen")
            .Split("screen of Level_1_0:");
        Assert.Contains("label Ammo: 29/60", screens[1]);
        Assert.Contains("label Ammo: 30/59", screens[2]);
    }

    [Fact]
    public void ClearingEveryWaveShowsTheResultSavesTheCashAndOpensTheNextSubLevel()
    {
        using var run = new HostRun();
        // Each wave's four enemies: a head shot each.
        string output = Play(run, Enumerable.Repeat(Shots(1, "0.5", Heads).Prepend("wait 12").Append("wait 8"), 4).SelectMany(c => c).Append("wait 10").Append("screen").ToArray());
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
        Assert.Contains("label ValueKills: 16", output);
        Assert.Contains("label ValueAccuracy: 100%", output);
        // The total adds up its parts and earns two stars at least; the cash adds the stars' bonus and is saved.
        int stars = Regex.Matches(output, @"sprite Star\d: star").Count;
        Assert.InRange(stars, 2, 3);
        int Label(string name) => int.Parse(Regex.Match(output, "label " + name + @": (-?\d+)").Groups[1].Value);
        Assert.Equal(new[] { "Kills", "Accuracy", "Shots", "HP", "Casualties" }.Sum(part => Label("Score" + part)), Label("ScoreTotal"));
        Assert.Equal(Label("ValueCash") + Label("BonusCash"), Label("ScoreCash"));
        Assert.Equal("" + Label("ScoreCash"), run.Saved("StoreData_PlayerInfo").Split(',')[0]);
        string[] subLevels = run.Saved("StoreData_LevleStatus").Split('|')[1].Split(';');
        Assert.StartsWith("1," + stars + ",", subLevels[0]);
        Assert.StartsWith("1,", subLevels[1]);
    }

    //==================== In-process, on the host's scene
    [Fact]
    public void TheNextWaveWaitsUntilNoMoreThanTheOverlapCountAreLeftAndItsIntervalHasPassed()
    {
        GameControl control = StartLevel();
        Frames(10);
        Assert.Equal(1, control.getCurrentWaveIndex());
        Assert.Equal(4, control.getCurrentNpcCount());
        control.testEnemyDead();
        Frames(20);
        // Three left, more than the overlap count (2): still the first wave.
        Assert.Equal(1, control.getCurrentWaveIndex());
        control.testEnemyDead();
        Frames(2.5f);
        Assert.Equal(1, control.getCurrentWaveIndex());
        Frames(1);
        // Two left: after the 3 s interval the second wave comes while they still stand.
        Assert.Equal(2, control.getCurrentWaveIndex());
        Assert.True(control.getCurrentNpcCount() >= 2);
    }

    [Fact]
    public void AKillCountsOnceAndGivesTheEnemysScoreAndMoney()
    {
        GameControl control = StartLevel();
        Frames(10);
        Assert.Equal(4, control.getCurrentNpcCount());
        ModelHP killed = control.NpcObject[0].GetComponent<ModelHP>();
        // The debug kill: a body-kind hit, so no head shot.
        control.testEnemyDead();
        PlayerInfo info = ConstInstance.playerInfo;
        Assert.Equal(1, info.kill);
        Assert.Equal(0, info.headShotCount);
        // The first enemy is the level's pistol soldier: score 60, money 12.
        Assert.Equal(60, info.killScore);
        Assert.Equal(12, info.killMoney);
        Assert.Equal(3, control.getCurrentNpcCount());
        // Its corpse lies in its place; the model is gone and stops no more bullets.
        Frames(0.1f);
        Assert.True(killed.deadObject.activeInHierarchy);
        Assert.False(killed);
    }

    [Fact]
    public void TheMusicPlaysAtTheMusicVolumeSet()
    {
        StartLevel(setup: () => ConstInstance.GameSettings[(int)GameSetting.MusicVolume] = 3);
        Assert.Equal(0.3f, UnityEngine.Object.FindObjectOfType<MusicObject>().audioSource.volume);
    }

    [Fact]
    public void LosingAllHpAsksForAReviveAndWithoutOneEndsInALossWithNoStars()
    {
        GameControl control = StartLevel();
        Frames(10);
        control.applyDamage(1000);
        Frames(1);
        Assert.True(control.gameReviveHandler.uiPanel.activeSelf);
        Frames(8);
        Assert.False(control.gameReviveHandler.uiPanel.activeSelf);
        Assert.True(control.gameResultHandler.resultPanel.gameObject.activeSelf);
        Assert.All(control.gameResultHandler.Stars, star => Assert.False(star.gameObject.activeSelf));
        Assert.Equal(0, ConstInstance.CampaignLevelData[1][1][0]);
        // The result put out today's daily gift, and only once today.
        Assert.True(ConstInstance.getDailyGift() && !ConstInstance.checkGetDailyGift());
    }

    [Fact]
    public void AShotAtAnEnemyLayerPropWithoutHpHitsItAsScenery()
    {
        StartLevel();
        var prop = new GameObject("Prop") { layer = LayerMask.NameToLayer("Enemy"), tag = "Tag_Wood" };
        prop.AddComponent<BoxCollider>().size = Vector3.one;
        prop.transform.position = new Vector3(0, 0, 5);
        TextWriter stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        UICamera.Tap(GameObject.Find("ButtonFire"));
        Frames(0.1f);
        Console.SetError(stderr);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void APlayerModelWithNoPrefabIsRefusedAndAnEffectManagerPlacedInTheSceneTakesEffects()
    {
        GameControl control = StartLevel();
        Assert.False(control.createPlayerModel(false, "character_none", 0, 0, new[] { 0, -1, -1 }, new[] { 0, 0, 0 }));
        // A scene that holds its own effect manager: its Start makes it the one every effect goes to.
        EngineLoop.Reset();
        new GameObject("EffectAmountManager").AddComponent<EffectAmountManager>();
        Frames(1f / 30);
        Assert.NotNull(EffectAmountManager.addObject(0, new GameObject("particle_wood"), Vector3.zero, Quaternion.identity));
        EngineLoop.Reset();
    }

    [Fact]
    public void AScriptErrorWhileLeavingLevel3_2IsLoggedAndTheLevelSelectOpens()
    {
        StartLevel("Level_3_1");
        Frames(5);
        TextWriter stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        foreach (string button in new[] { "ButtonPause", "ButtonExit", "ButtonLevelSelect" })
        {
            Assert.True(UICamera.Tap(GameObject.Find(button)));
            Frames(6);
        }
        Console.SetError(stderr);
        Assert.Contains("NullReferenceException", errors.ToString());
        Assert.Equal("GameLevelSelect", Application.loadedLevelName);
    }
}
