using Prime31;
using UnityEngine;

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
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        ConstInstance.updatePlayerCoin(coins);
        EngineLoop.Reset();
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start("Level_1_0");
        for (int i = 0; i < 2; i++)
        {
            Frames(1);
            Input.Touch(new Vector2(480, 320));
        }
        Frames(10);
        return (GameControl)ConstInstance.gameControl;
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++) EngineLoop.Frame(1 / 30f);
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
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, new[] { 1, 2, 3, 4, 5 }.Select(m => { ConstInstance.mainLevelSelectIndex = m; return revive.getReviveCost(); }));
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
    public void TheTutorialShowsItsStepsInOrderAsEachIsDone()
    {
        GameControl control = StartLevel(0);
        GameTeachHandler teach = control.gameTeachHandler;
        // GameControl opens each step by its wave (teaching is off in this build).
        teach.showGameTeach(true, 0, teach.getTeachStep());
        Assert.True(Shown("TeachDragArea") && control.isPaused());
        foreach (object arg in new object[] { true, new Vector2(1, 0), false }) GameObject.Find("TeachDragArea").SendMessage(arg is bool ? "OnPress" : "OnDrag", arg);
        Assert.False(teach.getTeachStep() != 1 || Shown("TeachPanel") || control.isPaused());
        // Fire, reload, grenade.
        var seen = new List<string>();
        foreach (int clip in new[] { 29, 30, 30 })
        {
            teach.showGameTeach(true, 0, teach.getTeachStep());
            seen.Add(teach.teachInfo.text);
            Tap("TeachButton1");
            Frames(3);
            Assert.Equal(seen.Count + 1, teach.getTeachStep());
            Assert.Equal(clip, ConstInstance.playerInfo.bulletCurrentCount[0]);
        }
        Assert.Equal(3, seen.Distinct().Count());
    }

    static void OfferTrial(int coins)
    {
        GameResultHandler result = StartLevel(coins).gameResultHandler;
        // Teaching level 1 lent its pack.
        ConstInstance.teachingSubLevel = 1;
        ConstInstance.hasTrialPacks = 0;
        ConstInstance.setDefaultEquipment(GameTrialHandler.TrialPacks[0], GameTrialHandler.TrialPacks[1]);
        result.setPopPause(true);
        result.gameTrialHandler.setDisplayData(result.gameObject, OptionMode.GamePage);
        result.gameTrialHandler.showPage(true);
    }

    [Fact]
    public void TheTrialPackBoughtWithEnoughCoinsKeepsItsGear()
    {
        OfferTrial(300);
        Assert.Equal("290", Text("TrialCost"));
        Tap("ButtonTrialBuy");
        Assert.True(ConstInstance.getPlayerCoin() == 10 && ConstInstance.getPlayerCash() == 30000 && ConstInstance.hasTrialPacks == 1);
        Assert.Equal(GameTrialHandler.TrialPacks[1], ConstInstance.playerInfo.EquipmentIndex.Take(4));
    }

    [Fact]
    public void AnUnpaidTrialPackStaysOfferedAndCancelGivesTheEarlierGearBack()
    {
        OfferTrial(100);
        Tap("ButtonTrialBuy");
        Assert.True(Shown("TrialPanel") && ConstInstance.getPlayerCoin() == 100);
        Tap("ButtonTrialCancel");
        Assert.Equal(0, ConstInstance.hasTrialPacks);
        Assert.Equal(GameTrialHandler.TrialPacks[0], ConstInstance.playerInfo.EquipmentIndex.Take(4));
        Assert.Equal((int)ItemStatus.Buy, ConstInstance.StoreItemData[3][20][1]);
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
