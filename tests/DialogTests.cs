using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using static InProcess;

/// <summary>A level's dialogs: pause, revive, store, tutorial, trial pack, unlock, help.</summary>
public class DialogTests
{
    static DialogTests() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory().FullName);

    [Fact]
    public void PauseStopsTheLevelAndResumeGoesOn()
    {
        using var run = new HostRun();
        string[] parts = run.Play("Level_1_0", "wait 1", "touch", "wait 1", "touch", "tap ButtonPause", "wait 20", "screen", "tap ButtonResume", "wait 10")
            .Split("GamePauseHandler OnButton");
        Assert.Contains("button ButtonResume", parts[1]);
        Assert.DoesNotContain("start Attack", parts[1]);
        Assert.Contains("start Attack", parts[2]);
    }

    [Fact]
    public void ExitFromPauseEndsTheLevelAsALoss()
    {
        using var run = new HostRun();
        string output = run.Play("Level_1_0", "wait 1", "touch", "wait 1", "touch", "wait 3", "tap ButtonPause", "tap ButtonExit", "wait 5", "screen");
        Assert.Contains("doGameOver: LEVEL_FAIL", output);
        Assert.Contains("button ButtonNext (disabled)", output);
    }

    [Fact]
    public void TheHelpInLevel1_1ShowsAndATouchClosesIt()
    {
        using var run = new HostRun();
        string[] screens = run.Play("Level_1_0", "wait 1", "touch", "wait 0.5", "screen", "touch", "wait 1", "screen").Split("screen of");
        Assert.Contains("sprite HelpContinue", screens[1]);
        Assert.DoesNotContain("HelpContinue", screens[2]);
    }

    // In-process: 1-1 on a fresh save.
    static GameControl StartLevel(int coins)
    {
        OpenLevel("Level_1_0", () => ConstInstance.updatePlayerCoin(coins));
        for (int i = 0; i < 2; i++)
        {
            Frames(1);
            Input.Touch(new Vector2(480, 320));
        }
        Frames(10);
        return (GameControl)ConstInstance.gameControl;
    }

    static void Tap(string name)
    {
        Assert.True(UICamera.Tap(GameObject.Find(name)));
        Frames(.1f);
    }

    static bool Shown(string name) => GameObject.Find(name);

    static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    [Fact]
    public void AtZeroHpAReviveTakesCoinsAndGivesHpAndAmmoBack()
    {
        GameControl control = StartLevel(5);
        PlayerInfo info = ConstInstance.playerInfo;
        info.bulletCurrentCount[0] = info.bulletCurrentTotal[0] = 0;
        control.applyDamage(1000);
        Frames(1);
        Assert.Equal("1", control.gameReviveHandler.revive_Cost.text);
        Tap("ButtonRevive");
        Assert.True(ConstInstance.getPlayerCoin() == 4 && info.hp == PlayerInfo.MAX_HP);
        Assert.True(info.bulletCurrentCount[0] == 30 && info.bulletCurrentTotal[0] > 0);
        Frames(10);
        Assert.False(Shown("RevivePanel") || Shown("ResultPanel"));
        Assert.Equal(4, control.getGameStatus());
    }

    [Fact]
    public void TooFewCoinsToReviveGoToUnpaidBillingAndTheOfferRunsOutIntoALoss()
    {
        GameControl control = StartLevel(0);
        int unpaid = 0;
        Action<string> failed = e => unpaid++;
        GoogleIABManager.purchaseFailedEvent += failed;
        control.applyDamage(1000);
        Frames(1);
        Tap("ButtonRevive");
        Frames(1);
        GoogleIABManager.purchaseFailedEvent -= failed;
        Assert.Equal(1, unpaid);
        Assert.True(ConstInstance.getPlayerCoin() == 0 && ConstInstance.playerInfo.hp <= 0);
        Frames(8);
        Assert.True(Shown("ResultPanel") && !Shown("RevivePanel"));
        Assert.Equal(0, ConstInstance.CampaignLevelData[1][0][1]);
    }

    [Fact]
    public void TheReviveCostsOneCoinForEachTwoMainLevels()
    {
        var revive = new GameObject().AddComponent<GameReviveHandler>();
        int[] costs = new[] { 1, 2, 3, 4, 5 }.Select(m => { ConstInstance.mainLevelSelectIndex = m; return revive.getReviveCost(); }).ToArray();
        ConstInstance.mainLevelSelectIndex = 1;
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, costs);
    }

    [Fact]
    public void TheLevelsStoreSellsAmmoForCash()
    {
        StartLevel(0);
        ConstInstance.updatePlayerCash(1000);
        Tap("ButtonPause");
        Tap("ButtonExit");
        Frames(5);
        Tap("ButtonBuyAmmo");
        Assert.False(Shown("ResultPanel"));
        Assert.Equal("90/300", Text("StoreAmmoText0"));
        Tap("ButtonStoreBuyAmmo0");
        Assert.Equal(700, ConstInstance.getPlayerCash());
        Assert.Equal(150, ConstInstance.StoreItemData[0][15][2]);
    }

    [Fact]
    public void ANewPlayersFirstLevelIsTheTutorialShowingItsStepsInOrderAsEachIsDone()
    {
        using var run = new HostRun(tutorialDone: false);
        // Play is off; the tile of 1-1 starts it. Drag, fire, then the wave's four head shots.
        var commands = new List<string> { "wait 1", "tap ButtonPlay", "tap Level_2", "tap SubLevel_1", "wait 4", "touch", "wait 2", "touch", "wait 3",
            "screen", "drag TeachDragArea", "wait 1", "screen", "tap TeachButton1", "wait 10" };
        foreach (int x in new[] { 314, 425, 535, 646 }) commands.AddRange(new[] { "touch " + x + " 366", "tap ButtonFire", "wait 0.5" });
        commands.AddRange(new[] { "wait 14", "screen", "tap TeachButton1", "wait 10", "screen", "tap TeachButton1", "wait 2", "screen" });
        string output = run.Play("GameLevelSelect", commands.ToArray());
        Assert.Contains("LoadLevel() main = 1,sub = 0", output);
        string[] screens = output.Split("screen of Level_1_0:");
        string[] hints = screens.Skip(1).Select(screen => Regex.Match(screen, "label TeachInfo: (.*)").Groups[1].Value).ToArray();
        Assert.Equal(4, hints.Take(4).Where(h => h != "").Distinct().Count());
        Assert.Equal("", hints[4]);
        Assert.Contains("sprite TeachDragArea", screens[1]);
        Assert.Contains("label Ammo: 25/60", screens[3]);
        Assert.Contains("label Ammo: 30/55", screens[4]);
        Assert.Matches("OnTeachDrag teachState: 0, teachStep: 0(.|\n)*OnTeachClick teachState: 0, teachStep: 1(.|\n)*teachStep: 2(.|\n)*teachStep: 3", output);
        // The grenade step throws one of the default grenades.
        Assert.Matches("OnTeachClick teachState: 0, teachStep: 3\ngrenade thrown at .*, 2 left", output);
    }

    // Teaching level 1-2 (its tile) lends pack 1 to a player who has coins; the level runs out its 90 s.
    static HostRun PlayTrialLevel(int coins, out string output)
    {
        var run = new HostRun(tutorialDone: false);
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"), "StoreData_Teaching\t1%2C0%2C0%2C0\nStoreData_PlayerInfo\t" + Uri.EscapeDataString("0," + coins + ",15,0,0,0,3,0,0,0,0") + "\n");
        output = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "tap SubLevel_2", "wait 3", "touch", "wait 2", "tap TeachButton1", "wait 120", "screen", "tap ButtonTrialBuy", "wait 1", "screen",
            "tap ButtonLevelSelect", "wait 2", "tap ButtonReceive", "wait 1", "tap SubLevel_3", "wait 2");
        return run;
    }

    [Fact]
    public void AfterTheTutorialsLevelTheTrialPackBoughtWithEnoughCoinsKeepsItsGear()
    {
        using HostRun run = PlayTrialLevel(300, out string output);
        Assert.Contains("equip_idx[0]: 7 ,[1]:7", output);
        string[] screens = output.Split("screen of Level_1_1:");
        Assert.Contains("label TrialCost: 290", screens[1]);
        Assert.DoesNotContain("TrialCost", screens[2]);
        Assert.Contains("updatePlayerCoin() coin = 300+-290", output);
        Assert.Matches(@"updatePlayerCash\(\) cash = \d+\+30000", output);
        // Teaching goes on with 1-3 and lends pack 2; pack 1's gear stays owned.
        Assert.Contains("LoadLevel() main = 1,sub = 2", output);
        Assert.Equal("2,0,1,1", run.Saved("StoreData_Teaching"));
        string[] equipments = run.Saved("StoreData_Equipments").Split('|');
        Assert.Equal("1", equipments[0].Split(';')[7].Split(',')[1]);
        Assert.Equal("1", equipments[3].Split(';')[20].Split(',')[1]);
    }

    [Fact]
    public void TheLastTutorialLevelsTrialCancelledGivesTheEarlierGearBackAndEndsTheTutorial()
    {
        using var run = new HostRun(tutorialDone: false);
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"), "StoreData_Teaching\t2%2C0%2C0%2C0\n");
        string output = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "tap SubLevel_3", "wait 3", "touch", "wait 3", "tap TeachButton1", "wait 45",
            "tap ButtonTrialCancel", "wait 1", "tap ButtonLevelSelect", "wait 2", "tap ButtonReceive", "wait 1", "tap ButtonPlay", "wait 2");
        // Pack 2 lent; the skill step, then the civilians' hint as they come.
        Assert.Contains("equip_idx[0]: 6 ,[1]:13", output);
        Assert.Matches("OnTeachClick teachState: 2, teachStep: 0(.|\n)*showGameTeach: False, teachState: 2, teachStep: 1", output);
        Assert.Equal(new[] { "15", "0", "0", "0" }, run.Saved("StoreData_PlayerInfo").Split(',').Skip(2).Take(4));
        // Play is on again.
        Assert.Contains("LevelTabHandler OnClickPlay", output);
    }

    static void OfferTrial(int coins, Action before = null)
    {
        GameResultHandler result = StartLevel(coins).gameResultHandler;
        ConstInstance.teachingSubLevel = 1;
        ConstInstance.hasTrialPacks = 0;
        ConstInstance.hasEquipTrial = 0;
        before?.Invoke();
        ConstInstance.lendTrialPack();
        result.setPopPause(true);
        result.gameTrialHandler.setDisplayData(result.gameObject, OptionMode.GamePage);
        result.gameTrialHandler.showPage(true);
    }

    [Fact]
    public void AnUnpaidTrialPackStaysOfferedAndCancelGivesTheEarlierGearBack()
    {
        OfferTrial(100);
        Assert.Equal((int)ItemStatus.Own, ConstInstance.StoreItemData[0][15][1]);
        Tap("ButtonTrialBuy");
        Assert.True(Shown("TrialPanel") && ConstInstance.getPlayerCoin() == 100);
        Tap("ButtonTrialCancel");
        Assert.Equal(0, ConstInstance.hasTrialPacks);
        Assert.Equal(GameTrialHandler.TrialPacks[0], ConstInstance.playerInfo.EquipmentIndex.Take(4));
        Assert.Equal((int)ItemStatus.Buy, ConstInstance.StoreItemData[3][20][1]);
        Assert.Equal((int)ItemStatus.Equip, ConstInstance.StoreItemData[0][15][1]);
    }

    [Fact]
    public void TheTrialPackLendsAndTakesBackOnlyWhatWasNotThePlayers()
    {
        // The player had bought the pack's mercenary (20) and a Bolt Sniper (3), and equipped the sniper.
        int[][][] items = null;
        OfferTrial(100, () =>
        {
            items = ConstInstance.StoreItemData;
            items[3][20][1] = items[0][15][1] = (int)ItemStatus.Own;
            items[0][3][1] = (int)ItemStatus.Equip;
            ConstInstance.playerInfo.EquipmentIndex[0] = 3;
        });
        Assert.Single(items[0], row => row[1] == (int)ItemStatus.Equip);
        Tap("ButtonTrialCancel");
        Assert.Equal((int)ItemStatus.Own, items[3][20][1]);
        Assert.Equal((int)ItemStatus.Buy, items[0][7][1]);
        Assert.Single(items[0], row => row[1] == (int)ItemStatus.Equip);
    }

    [Fact]
    public void AWinReachingStage2sStarsShowsTheUnlockPopUp()
    {
        GameControl control = StartLevel(0);
        // Stage 2 needs 10.
        for (int sub = 1; sub < 4; sub++) ConstInstance.CampaignLevelData[1][sub][1] = 3;
        for (int i = 0; i < 2000 && !Shown("ResultPanel"); i++)
        {
            ConstInstance.playerInfo.hp = 100;
            if (control.getCurrentNpcCount() > 0) control.testEnemyDead();
            Frames(0.5f);
        }
        Frames(10);
        Assert.True(Shown("UnlockPanel"));
        Assert.Contains("2", Text("UnlockInfo"));
        Input.Touch(new Vector2(480, 320));
        Frames(1);
        Assert.False(Shown("UnlockPanel"));
        Assert.Equal(1, ConstInstance.MainLevelData[0][2]);
    }
}
