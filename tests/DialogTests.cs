using Prime31;
using UnityEngine;

/// <summary>The dialogs of a level (1-1): pause, revive, the level's store, tutorial, trial pack, unlock, help.</summary>
public class DialogTests
{
    static DialogTests() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("dialog-data-").FullName);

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
        Assert.DoesNotContain("sprite Star", output);
    }

    [Fact]
    public void TheHelpInLevel1_1ShowsAndATouchClosesIt()
    {
        using var run = new HostRun();
        string[] screens = run.Play("Level_1_0", "wait 1", "touch", "wait 0.5", "screen", "touch", "wait 1", "screen").Split("screen of");
        Assert.Contains("sprite HelpContinue", screens[1]);
        Assert.DoesNotContain("HelpContinue", screens[2]);
    }

    //==================== In-process, on the host's scene
    static GameControl StartLevel(int coins)
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        ConstInstance.updatePlayerCoin(coins);
        EngineLoop.Reset();
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start("Level_1_0");
        Frames(1);
        for (int i = 0; i < 2; i++)
        {
            Input.Touch(new Vector2(480, 320));
            Frames(1);
        }
        Frames(10);
        return (GameControl)ConstInstance.gameControl;
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++) EngineLoop.Frame(1f / 30);
    }

    static void Tap(string name)
    {
        Assert.True(UICamera.Tap(GameObject.Find(name)), name);
        Frames(0.1f);
    }

    static bool Shown(string name) => GameObject.Find(name);

    [Fact]
    public void AtZeroHpAReviveWithEnoughCoinsTakesThemAndGivesHpAndAmmoBack()
    {
        GameControl control = StartLevel(5);
        PlayerInfo info = ConstInstance.playerInfo;
        info.bulletCurrentCount[0] = 3;
        info.bulletCurrentTotal[0] = 0;
        control.applyDamage(1000);
        Frames(1);
        Assert.Equal("1", control.gameReviveHandler.revive_Cost.text);
        Tap("ButtonRevive");
        Assert.Equal(4, ConstInstance.getPlayerCoin());
        Assert.Equal(PlayerInfo.MAX_HP, info.hp);
        Assert.Equal(30, info.bulletCurrentCount[0]);
        Assert.True(info.bulletCurrentTotal[0] > 0);
        Frames(10);
        Assert.False(Shown("RevivePanel") || Shown("ResultPanel"));
        Assert.Equal(4, control.getGameStatus()); // GAME_STATUS_RUN
    }

    [Fact]
    public void WithTooFewCoinsTheTopUpGoesToBillingUnpaidNoReviveAndTheOfferRunsOutIntoALoss()
    {
        GameControl control = StartLevel(0);
        int unpaid = 0;
        Action<string> failed = _ => unpaid++;
        GoogleIABManager.purchaseFailedEvent += failed;
        control.applyDamage(1000);
        Frames(1);
        Tap("ButtonRevive");
        Frames(1);
        GoogleIABManager.purchaseFailedEvent -= failed;
        Assert.Equal(1, unpaid);
        Assert.Equal(0, ConstInstance.getPlayerCoin());
        Assert.True(ConstInstance.playerInfo.hp <= 0);
        Frames(8);
        Assert.True(Shown("ResultPanel"));
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(0, ConstInstance.CampaignLevelData[1][0][1]);
    }

    [Fact]
    public void TheReviveCostsOneCoinForEachTwoMainLevels()
    {
        var revive = new GameObject().AddComponent<GameReviveHandler>();
        int[] costs = new[] { 1, 2, 3, 4, 5 }.Select(main => { ConstInstance.mainLevelSelectIndex = main; return revive.getReviveCost(); }).ToArray();
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, costs);
    }

    [Fact]
    public void TheLevelsStoreSellsAmmoForCash()
    {
        GameControl control = StartLevel(0);
        ConstInstance.updatePlayerCash(1000);
        Tap("ButtonPause");
        Tap("ButtonExit");
        Frames(5);
        Tap("ButtonBuyAmmo");
        Assert.True(Shown("GameStorePanel") && !Shown("ResultPanel"));
        // The default rifle (15): 90 stored, a refill of 60 for 300.
        Assert.Equal("90/300", GameObject.Find("StoreAmmoText0").GetComponent<UILabel>().text);
        Tap("ButtonStoreBuyAmmo0");
        Assert.Equal(700, ConstInstance.getPlayerCash());
        Assert.Equal(150, ConstInstance.StoreItemData[0][15][2]);
        Tap("ButtonStoreBack");
        Assert.True(Shown("ResultPanel"));
    }

    [Fact]
    public void TheTutorialShowsItsStepsInOrderAsThePlayerDoesEach()
    {
        GameControl control = StartLevel(0);
        GameTeachHandler teach = control.gameTeachHandler;
        // GameControl opens each step of the first teaching level by its wave (teaching is off in this build).
        teach.showGameTeach(true, 0, teach.getTeachStep());
        Assert.True(Shown("TeachDragArea") && control.isPaused());
        GameObject area = GameObject.Find("TeachDragArea");
        area.SendMessage("OnPress", true);
        area.SendMessage("OnDrag", new Vector2(5, 0));
        area.SendMessage("OnPress", false);
        Assert.Equal(1, teach.getTeachStep());
        Assert.False(Shown("TeachPanel") || control.isPaused());
        // Fire (one bullet gone), reload (the clip full again), grenade: each a new hint.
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

    static GameTrialHandler OfferTrial(int coins)
    {
        GameControl control = StartLevel(coins);
        // After teaching level 1 its pack (rifle 7, shotgun 7, mercenary 20) is lent.
        ConstInstance.teachingSubLevel = 1;
        ConstInstance.hasTrialPacks = 0;
        ConstInstance.setDefaultEquipment(GameTrialHandler.TrialPacks[0], GameTrialHandler.TrialPacks[1]);
        GameResultHandler result = control.gameResultHandler;
        result.setPopPause(true);
        result.gameTrialHandler.setDisplayData(result.gameObject, OptionMode.GamePage);
        result.gameTrialHandler.showPage(true);
        return result.gameTrialHandler;
    }

    [Fact]
    public void TheTrialPackBoughtWithEnoughCoinsKeepsItsGear()
    {
        OfferTrial(300);
        Assert.Equal("290", GameObject.Find("TrialCost").GetComponent<UILabel>().text);
        Tap("ButtonTrialBuy");
        Assert.Equal(10, ConstInstance.getPlayerCoin());
        Assert.Equal(30000, ConstInstance.getPlayerCash());
        Assert.Equal(1, ConstInstance.hasTrialPacks);
        Assert.Equal(GameTrialHandler.TrialPacks[1], ConstInstance.playerInfo.EquipmentIndex.Take(4));
        Assert.False(Shown("TrialPanel"));
    }

    [Fact]
    public void TheTrialPackUnpaidStaysOfferedAndCancelGivesTheEarlierGearBack()
    {
        OfferTrial(100);
        Tap("ButtonTrialBuy");
        Assert.True(Shown("TrialPanel"));
        Assert.Equal(100, ConstInstance.getPlayerCoin());
        Tap("ButtonTrialCancel");
        Assert.Equal(0, ConstInstance.hasTrialPacks);
        Assert.Equal(GameTrialHandler.TrialPacks[0], ConstInstance.playerInfo.EquipmentIndex.Take(4));
        Assert.Equal((int)ItemStatus.Buy, ConstInstance.StoreItemData[3][20][1]);
    }

    [Fact]
    public void AWinThatReachesTheNextStagesStarsShowsTheUnlockPopUp()
    {
        GameControl control = StartLevel(0);
        // The other four sub-levels of stage 1 hold 9 stars; stage 2 opens at 10.
        for (int sub = 1; sub < 4; sub++) ConstInstance.CampaignLevelData[1][sub][1] = 3;
        for (int i = 0; i < 2000 && !Shown("ResultPanel"); i++)
        {
            if (control.getCurrentNpcCount() > 0) control.testEnemyDead();
            Frames(0.5f);
        }
        Frames(10);
        Assert.True(Shown("UnlockPanel"));
        Assert.Contains("2", GameObject.Find("UnlockInfo").GetComponent<UILabel>().text);
        Input.Touch(new Vector2(480, 320));
        Frames(1);
        Assert.False(Shown("UnlockPanel"));
        Assert.Equal(1, ConstInstance.MainLevelData[0][2]);
    }
}
