using System.Text.RegularExpressions;
using UnityEngine;
using static InProcess;

/// <summary>
/// Campaign level 1-1 (scene Level_1_0) through the host; in-process on the host's scene, the rules
/// of waves, kills and the result.
/// </summary>
public class LevelTests
{
    // The store reads its folder once, so it is named before anything touches it.
    static LevelTests() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("level-data-").FullName);

    // The two touches close the mission tips and the level 1-1 help.
    static readonly string[] Start = { "wait 1", "touch", "wait 1", "touch" };

    static string Play(HostRun run, params string[] commands) => run.Play("Level_1_0", Start.Concat(commands).ToArray());

    [Fact]
    public void PlayOnAnOpenCampaignSubLevelLoadsItsLevel()
    {
        using var run = new HostRun();
        File.AppendAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"), "StoreData_LevleStatus\t%7C1%2C0%2C0\n");
        string output = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "tap SubLevel_1", "tap ButtonPlay", "wait 2", "screen");
        Assert.Contains("scene: Level_1_0", output);
        Assert.Contains("label MissionText: Campaign", output);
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
        var commands = new List<string>();
        // Each wave's four enemies stand at x = -6, -2, 2, 6 (z 20): a head shot each.
        for (int wave = 0; wave < 4; wave++)
        {
            commands.Add("wait 12");
            foreach (int x in new[] { 314, 425, 535, 646 }) commands.AddRange(new[] { "touch " + x + " 366", "tap ButtonFire", "wait 0.5" });
            commands.Add("wait 8");
        }
        commands.AddRange(new[] { "wait 10", "screen" });
        string output = Play(run, commands.ToArray());
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
        Assert.Contains("label ValueKills: 16", output);
        Assert.Contains("label ValueAccuracy: 100%", output);
        // Kills alone score 2000: two stars at least.
        int stars = Regex.Matches(output, @"sprite Star\d: star").Count;
        Assert.InRange(stars, 2, 3);
        string cash = Regex.Match(output, @"label ScoreCash: (\d+)").Groups[1].Value;
        Assert.Equal(cash, run.Saved("StoreData_PlayerInfo").Split(',')[0]);
        string[] subLevels = run.Saved("StoreData_LevleStatus").Split('|')[1].Split(';');
        Assert.StartsWith("1," + stars + ",", subLevels[0]);
        Assert.StartsWith("1,", subLevels[1]);
    }

    //==================== In-process, on the host's scene
    static GameControl StartLevel()
    {
        OpenLevel("Level_1_0");
        Frames(1);
        for (int i = 0; i < 2; i++)
        {
            Input.Touch(new Vector2(480, 320));
            Frames(1);
        }
        return (GameControl)ConstInstance.gameControl;
    }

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
    public void TheResultScoresKillsAccuracyShotsAndHpGivesStarsAndPaysMoneyPlusStarBonus()
    {
        GameControl control = StartLevel();
        int[] w = LevelData.EvaluateScore[1][0];
        int cashBefore = ConstInstance.getPlayerCash();
        // hp 50, 8 hits, 4 kills, 2 head shots, 10 shots, kill score 2000, kill money 64.
        control.gameResultHandler.updateResults(new[] { 50, 8, 4, 2, 10, 2000, 64, 0, 0, 0, 0 }, false);
        int total = 2000 + (80 - 30) * w[5] + 10 * w[6] + 50 * w[7];
        int stars = w.Take(3).Count(need => total >= need);
        Assert.Equal("" + total, control.gameResultHandler.Value1Text[7].text);
        Assert.Equal(cashBefore + 64 + stars * w[3], ConstInstance.getPlayerCash());
        Assert.Equal(stars, ConstInstance.CampaignLevelData[1][0][1]);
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
    }
}
