/*
 * Exercises a level's dialogs in two ways. HostRun tests play a command script, often over seeded
 * save data, and split the printed output on log or screen markers so that each slice covers one
 * phase. These tests read saved strings back through run.Saved. In-process tests start 1-1 through
 * Play with a chosen coin count, act through Tap, and read the scene through Shown and Text. Tap
 * must hit its object and then runs a tenth of a second. Win uses the debug kill until the result
 * appears. The saved equipment record nests comma fields inside semicolon rows inside
 * bar-separated tabs.
 */
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using static InProcess;

/// <summary>A level's dialogs: pause, revive, store, tutorial, trial pack, unlock, help.</summary>
public class DialogTests
{
    [Fact]
    public void PauseStopsTheLevelAndResumeGoesOn()
    {
        using var run = new HostRun();
        // Pause and Resume each log a GamePauseHandler line, so parts[1] is the paused span and
        // parts[2] the time after resuming; enemies start attacks only in the latter.
        string[] parts = run.Play("Level_1_0", "wait 1", "touch", "wait 1", "touch", "tap ButtonPause", "wait 20", "screen", "tap ButtonResume", "wait 10")
            .Split("GamePauseHandler OnButton");
        Assert.Contains("button ButtonResume", parts[1]);
        Assert.DoesNotContain("start Attack", parts[1]);
        Assert.Contains("start Attack", parts[2]);
    }

    [Fact]
    public void BackOpensThePauseItsExitEndsTheLevelAsALossAndBackOnTheResultOpensTheLevelSelect()
    {
        using var run = new HostRun();
        // Escape acts as the pause button. Exit ends the level as a loss, whose result disables
        // Next, and a second Escape goes to the level select.
        string output = run.Play("Level_1_0", "wait 1", "touch", "wait 1", "touch", "wait 3", "key Escape", "tap ButtonExit", "wait 5", "screen", "key Escape", "wait 2");
        Assert.Contains("GamePauseHandler OnButtonExit()", output);
        Assert.Contains("doGameOver: LEVEL_FAIL", output);
        Assert.Contains("button ButtonNext (disabled)", output);
        Assert.Contains("scene: GameLevelSelect", output);
    }

    [Fact]
    public void TheHelpInLevel1_1ShowsAndATouchClosesIt()
    {
        using var run = new HostRun();
        // screens[1] is taken half a second after the touch that brings up the help, and
        // screens[2] after the touch that closes it.
        string[] screens = run.Play("Level_1_0", "wait 1", "touch", "wait 0.5", "screen", "touch", "wait 1", "screen").Split("screen of");
        Assert.Contains("sprite HelpContinue", screens[1]);
        Assert.DoesNotContain("HelpContinue", screens[2]);
    }

    // In-process: 1-1 on a fresh save with these coins.
    static GameControl Play(int coins = 0)
    {
        // The setup hook sets the coins before the level starts; nine seconds then get play under
        // way.
        GameControl control = StartLevel(setup: () => ConstInstance.updatePlayerCoin(coins));
        Frames(9);
        return control;
    }

    static void Tap(string name)
    {
        // Tap reports whether it hit the object, so a hidden or missing button fails here rather
        // than at a later check.
        Assert.True(UICamera.Tap(GameObject.Find(name)));
        Frames(.1f);
    }

    /// <summary>
    /// A Unity object converts to false when it is null or destroyed, so this is true only while
    /// the named object is active and found.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    [Fact]
    public void AtZeroHpAReviveTakesCoinsAndGivesHpAndAmmoBack()
    {
        GameControl control = Play(5);
        PlayerInfo info = ConstInstance.playerInfo;
        // Both ammo counts of the first weapon are emptied so the revive's refill can be seen.
        info.bulletCurrentCount[0] = info.bulletCurrentTotal[0] = 0;
        // 1000 damage takes the player to zero HP and brings up the revive offer.
        control.applyDamage(1000);
        Frames(1);
        // On main level 1 the revive costs one coin.
        Assert.Equal("1", control.gameReviveHandler.revive_Cost.text);
        Tap("ButtonRevive");
        // Five coins less the cost of one leaves four, and HP is full again.
        Assert.True(ConstInstance.getPlayerCoin() == 4 && info.hp == PlayerInfo.MAX_HP);
        Assert.True(info.bulletCurrentCount[0] == 30 && info.bulletCurrentTotal[0] > 0);
        Frames(10);
        // Ten seconds later neither panel is up, so play went on.
        Assert.False(Shown("RevivePanel") || Shown("ResultPanel"));
        Assert.Equal(4, control.getGameStatus());
    }

    [Fact]
    public void TooFewCoinsToReviveGoToUnpaidBillingAndTheOfferRunsOutIntoALoss()
    {
        GameControl control = Play();
        int unpaid = 0;
        // Each failed purchase adds one; the handler is removed straight after so it counts
        // nothing in later tests.
        Action<string> failed = e => unpaid++;
        GoogleIABManager.purchaseFailedEvent += failed;
        control.applyDamage(1000);
        Frames(1);
        Tap("ButtonRevive");
        Frames(1);
        GoogleIABManager.purchaseFailedEvent -= failed;
        // With no coins the revive went to billing, which failed exactly once.
        Assert.Equal(1, unpaid);
        Assert.True(ConstInstance.getPlayerCoin() == 0 && ConstInstance.playerInfo.hp <= 0);
        Frames(8);
        Assert.True(Shown("ResultPanel") && !Shown("RevivePanel"));
        // Waiting out the offer ends in a loss, so 1-1's star slot stays 0.
        Assert.Equal(0, ConstInstance.CampaignLevelData[1][0][1]);
    }

    [Fact]
    public void TheReviveCostsOneCoinForEachTwoMainLevels()
    {
        var revive = new GameObject().AddComponent<GameReviveHandler>();
        // Costs grow by one every two main levels: indexes 1 and 2 cost 1, 3 and 4 cost 2, and 5
        // costs 3. The index is static, so it is set back to 1 before the check.
        int[] costs = new[] { 1, 2, 3, 4, 5 }.Select(m => { ConstInstance.mainLevelSelectIndex = m; return revive.getReviveCost(); }).ToArray();
        ConstInstance.mainLevelSelectIndex = 1;
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, costs);
    }

    [Fact]
    public void TheLevelsStoreSellsAmmoForCash()
    {
        Play();
        ConstInstance.updatePlayerCash(1000);
        Tap("ButtonPause");
        Tap("ButtonExit");
        Frames(5);
        Tap("ButtonBuyAmmo");
        // The ammo store opens over the result and hides it.
        Assert.False(Shown("ResultPanel"));
        Assert.Equal("90/300", Text("StoreAmmoText0"));
        Tap("ButtonStoreBuyAmmo0");
        // The ammo purchase costs 300 of the 1000 cash.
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
        commands.AddRange(HostRun.Shots(1, "0.5", HostRun.Heads));
        commands.AddRange(new[] { "wait 14", "screen", "tap TeachButton1", "wait 10", "screen", "tap TeachButton1", "wait 2", "screen" });
        // The other three waves; the result hides Next, Retry and Shop while teaching.
        for (int wave = 0; wave < 3; wave++) commands.AddRange(HostRun.Shots(1, "0.5", HostRun.Heads).Prepend("wait 12").Append("wait 8"));
        commands.AddRange(new[] { "wait 10", "screen" });
        string output = run.Play("GameLevelSelect", commands.ToArray());
        Assert.Contains("LoadLevel() main = 1,sub = 0", output);
        // Each screen of 1-1 is one slice. The TeachInfo label's text is pulled from each slice,
        // and a failed match yields an empty string when the label is absent.
        string[] screens = output.Split("screen of Level_1_0:");
        string[] hints = screens.Skip(1).Select(screen => Regex.Match(screen, "label TeachInfo: (.*)").Groups[1].Value).ToArray();
        // Four distinct non-empty hints among the first four screens means each step had its own
        // hint; the fifth screen has none.
        Assert.Equal(4, hints.Take(4).Where(h => h != "").Distinct().Count());
        Assert.Equal("", hints[4]);
        Assert.Contains("sprite TeachDragArea", screens[1]);
        // The drag step shows its area but no teach button yet.
        Assert.DoesNotContain("TeachButton", screens[1]);
        Assert.Contains("button ButtonLevelSelect", screens[6]);
        Assert.DoesNotContain("ButtonNext", screens[6]);
        Assert.DoesNotContain("ButtonRetry", screens[6]);
        Assert.DoesNotContain("ButtonShop", screens[6]);
        // Five rounds fired take the clip from 30 to 25; the reload then moves five from the
        // reserve, so 25/60 becomes 30/55.
        Assert.Contains("label Ammo: 25/60", screens[3]);
        Assert.Contains("label Ammo: 30/55", screens[4]);
        // (.|\n)* lets each gap span lines, so the match holds only when the four steps appear in
        // this order.
        Assert.Matches("OnTeachDrag teachState: 0, teachStep: 0(.|\n)*OnTeachClick teachState: 0, teachStep: 1(.|\n)*teachStep: 2(.|\n)*teachStep: 3", output);
        // The grenade step throws one of the default grenades.
        Assert.Matches("OnTeachClick teachState: 0, teachStep: 3\ngrenade thrown at .*, 2 left", output);
    }

    // Teaching level 1-2 (its tile) lends pack 1 to a player who has coins; the level runs out its 90 s.
    static HostRun PlayTrialLevel(int coins, out string output)
    {
        var run = new HostRun(tutorialDone: false);
        // The second player info field is the coin count, set from the argument.
        run.Seed(("Teaching", "1,0,0,0"), ("PlayerInfo", "0," + coins + ",15,0,0,0,3,0,0,0,0"));
        // Waiting 120 s outlasts the level's 90 s. Afterwards the trial offer is bought, and the
        // flow goes back through the level select to 1-3.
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
        // The pack costs 290 coins, and after the buy the cost label is gone.
        Assert.Contains("label TrialCost: 290", screens[1]);
        Assert.DoesNotContain("TrialCost", screens[2]);
        // The deduction is logged as adding -290 to 300.
        Assert.Contains("updatePlayerCoin() coin = 300+-290", output);
        Assert.Matches(@"updatePlayerCash\(\) cash = \d+\+30000", output);
        // Teaching goes on with 1-3 and lends pack 2; pack 1's gear stays owned.
        Assert.Contains("LoadLevel() main = 1,sub = 2", output);
        Assert.Equal("2,0,1,1", run.Saved("StoreData_Teaching"));
        string[] equipments = run.Saved("StoreData_Equipments").Split('|');
        // Rows are split by semicolons and fields by commas; field 1 of a row is the status read
        // here.
        Assert.Equal("1", equipments[0].Split(';')[7].Split(',')[1]);
        Assert.Equal("1", equipments[3].Split(';')[20].Split(',')[1]);
    }

    [Fact]
    public void TheLastTutorialLevelsTrialUnpaidThenCancelledGivesTheEarlierGearBackAndEndsTheTutorial()
    {
        using var run = new HostRun(tutorialDone: false);
        // The player had bought the pack's mercenary Kuo (23) and a Bolt Sniper (3), the sniper equipped.
        run.Seed(("Teaching", "2,0,0,0"), ("PlayerInfo", "0,0,3,0,0,0,3,0,0,0,0"), ("Equipments", ";;;3,2;;;;;;;;;;;;15,1|||" + new string(';', 23) + "23,1"));
        string output = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "tap SubLevel_3", "wait 3", "touch", "wait 3", "tap TeachButton1", "wait 45",
            "tap ButtonTrialBuy", "wait 1", "tap ButtonTrialCancel", "wait 1", "tap ButtonLevelSelect", "wait 2", "tap ButtonReceive", "wait 1", "tap ButtonPlay", "wait 2");
        // Too few coins: the buy goes to billing, unpaid, and the offer stays for Cancel.
        Assert.Contains("onTrialKitButtonOK, isPurchaseSucceeded: False", output);
        // Pack 2 lent; the skill step, then the civilians' hint as they come.
        Assert.Contains("equip_idx[0]: 6 ,[1]:13", output);
        Assert.Matches("OnTeachClick teachState: 2, teachStep: 0(.|\n)*showGameTeach: False, teachState: 2, teachStep: 1", output);
        // Only what was lent goes back: the AWP to Buy, Kuo stays the player's, one gun equipped.
        Assert.Equal(new[] { "15", "0", "0", "0" }, run.Saved("StoreData_PlayerInfo").Split(',').Skip(2).Take(4));
        // Each tab becomes an array of its rows' status fields, so [tab][row] indexes one status.
        string[][] equipments = run.Saved("StoreData_Equipments").Split('|').Select(tab => tab.Split(';').Select(row => row.Split(',')[1]).ToArray()).ToArray();
        Assert.Equal(("0", "1"), (equipments[0][6], equipments[3][23]));
        Assert.Single(equipments[0], status => status == "2");
        // Play is on again.
        Assert.Contains("LevelTabHandler OnClickPlay", output);
    }

    // Wins the level by the debug kill, then the result's stars and pop-up wait pass.
    static void Win(GameControl control)
    {
        // The loop runs at most 2000 half-second steps. HP is topped up each step so the player
        // survives, and the debug kill runs only while an NPC is present.
        for (int i = 0; i < 2000 && !Shown("ResultPanel"); i++)
        {
            ConstInstance.playerInfo.hp = 100;
            if (control.getCurrentNpcCount() > 0) control.testEnemyDead();
            Frames(0.5f);
        }
        // Ten more seconds let the stars and any pop-up come up.
        Frames(10);
    }

    [Fact]
    public void AWinReachingStage2sStarsShowsTheUnlockPopUp()
    {
        GameControl control = Play();
        // Stage 2 needs 10.
        for (int sub = 1; sub < 4; sub++) ConstInstance.CampaignLevelData[1][sub][1] = 3;
        Win(control);
        Assert.True(Shown("UnlockPanel"));
        Assert.Contains("2", Text("UnlockInfo"));
        Input.Touch(new Vector2(480, 320));
        Frames(1);
        Assert.False(Shown("UnlockPanel"));
        // The unlock sets stage 2's entry in the main level data to 1.
        Assert.Equal(1, ConstInstance.MainLevelData[0][2]);
    }

    [Fact]
    public void TheRatingPopUpAfterEnoughWinsOpensTheLinkOnRateAndIsSavedAsRated()
    {
        GameControl control = Play();
        // The passing count is set so that this win brings up the rating pop-up.
        ConstInstance.currentPassingCount = 1;
        Win(control);
        Tap("ButtonRate");
        Assert.False(Shown("RatingPanel"));
        // After Rate the saved rating record reads 0,1,0; closing the pop-up with Back leaves
        // 5,0,0 instead.
        Assert.Equal("0,1,0", PlayerPrefs.GetString("StoreData_Rating"));
    }

    [Fact]
    public void BackOnAPopUpOverTheResultClosesItAndLeavesTheHudHidden()
    {
        GameControl control = Play();
        ConstInstance.currentPassingCount = 1;
        Win(control);
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.False(Shown("RatingPanel") || Shown("GamePanel"));
        Assert.True(Shown("ResultPanel"));
        Assert.Equal("5,0,0", PlayerPrefs.GetString("StoreData_Rating"));
    }
}
