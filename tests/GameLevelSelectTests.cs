/// <summary>The level select scene: stage tabs, sub-levels, Play, Back, the daily gift and the missions.</summary>
public class GameLevelSelectTests
{
    /// <summary>The lines the screen prints for one object and its children, up to the next tab or tile.</summary>
    static string Part(string screen, string name) =>
        screen.Split("  button ").First(p => p.StartsWith(name + "\n") || p.StartsWith(name + " "));

    /// <summary>
    /// Player info is saved as comma fields, with field 0 read as cash and field 1 as coins; a seed
    /// such as 5000,100,... gives 5000 cash and 100 coins.
    /// </summary>
    static int Cash(HostRun run) => int.Parse(run.Saved("StoreData_PlayerInfo").Split(',')[0]);
    static int Coins(HostRun run) => int.Parse(run.Saved("StoreData_PlayerInfo").Split(',')[1]);

    [Fact]
    public void StageTabsShowAndLockedOnesNameTheStarsTheyNeed()
    {
        using var run = new HostRun();
        // The screens are split in order: [1] on opening, [2] after the Level_3 tab, and [3] after
        // the Level_4 tab.
        string output = run.Play("GameLevelSelect", "wait 1", "screen", "tap Level_3", "screen", "tap Level_4", "screen");
        string[] screens = output.Split("screen of GameLevelSelect:");
        Assert.DoesNotContain("sprite Locked", Part(screens[1], "Level_1") + Part(screens[1], "Level_2"));
        Assert.Contains("sprite Locked: level_locked", Part(screens[1], "Level_3"));
        Assert.Contains("sprite Locked: level_locked", Part(screens[1], "Level_4"));
        // The lock text shows only once a locked tab is chosen.
        Assert.DoesNotContain("LockText", screens[1]);
        // The Level_2 tab holds the 1-x levels, so Level_3 is stage 2, which needs 10 stars, and
        // Level_4 needs 25.
        Assert.Contains("label LockText: Collect 10 stars to unlock", screens[2]);
        // On a locked stage Play is disabled and its sub-levels carry locks.
        Assert.Contains("button ButtonPlay (disabled)", screens[2]);
        Assert.Contains("sprite Lock: lock", Part(screens[2], "SubLevel_1"));
        Assert.Contains("label LockText: Collect 25 stars to unlock", screens[3]);
    }

    [Fact]
    public void AStageShowsItsSubLevelsWithStarsAndBestScoreLockedOnesShut()
    {
        using var run = new HostRun();
        // The status record splits tabs by bars and rows by semicolons. The first tab is empty,
        // 1-1 is open with 2 stars and 2500 points, and 1-2 is open with none. 1-3 has no row, so
        // it stays locked.
        run.Seed(("LevleStatus", "|1,2,2500;1,0,0"));
        string screen = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "screen");
        Assert.Contains("label TotalStar: 2", screen);
        string first = Part(screen, "SubLevel_1"), second = Part(screen, "SubLevel_2"), third = Part(screen, "SubLevel_3");
        Assert.Contains("label LevelText: 1-1 ", first);
        Assert.Contains("label ScoreValue: 2500", first);
        Assert.Contains("sprite Star2: star", first);
        Assert.DoesNotContain("Star3", first);
        Assert.DoesNotContain("Lock", first + second);
        // An open level without stars shows no star sprites and no mask.
        Assert.DoesNotContain("Star", second);
        Assert.DoesNotContain("sprite Mask", second);
        Assert.Contains("sprite Lock: lock", third);
        Assert.Contains("sprite Mask: mask", third);
    }

    [Fact]
    public void PlayLoadsTheFocusedOpenSubLevelAndALockedOneTakesNoFocus()
    {
        using var run = new HostRun();
        run.Seed(("LevleStatus", "|1,2,2500;1,0,0"));
        // Tapping the locked SubLevel_3 after SubLevel_1 leaves the focus on 1-1, so Play loads
        // main 1, sub 0.
        string output = run.Play("GameLevelSelect", "wait 1", "tap Level_2", "tap SubLevel_1", "tap SubLevel_3", "tap ButtonPlay", "wait 2");
        Assert.Contains("scene: " + LevelResourceLoader.getLevelName(1, 0), output);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        using var run = new HostRun();
        Assert.Contains("scene: MainMenu", run.Play("GameLevelSelect", "wait 1", "tap ButtonBack", "wait 1"));
    }

    [Fact]
    public void TheDailyGiftShowsItsDayPaysOnceSavesAndIsGoneUntilTheNextDay()
    {
        using var run = new HostRun();
        // A result of today put out the third day's gift (two coins).
        run.Seed(("DailyGift", "3,0,1"));
        // While the gift is up, Back is ignored. After receiving, Escape keeps the scene open, and
        // a second Receive pays nothing more.
        string output = run.Play("GameLevelSelect", "wait 1", "screen", "tap ButtonBack", "tap ButtonReceive", "key Escape", "tap ButtonReceive", "wait 2", "screen");
        string[] screens = output.Split("screen of GameLevelSelect:");
        Assert.Contains("label DayText: Day 3", screens[1]);
        Assert.Contains("tap ignored: ButtonBack", output);
        Assert.DoesNotContain("scene: MainMenu", output);
        Assert.DoesNotContain("ButtonReceive", screens[2]);
        // Coins equal the day-3 entry, index 2 of the gift table, paid once.
        Assert.Equal(LevelData.DailyGiftData[0][2][1], Coins(run));
        // Receiving clears the record's third field from 1 to 0.
        Assert.Equal("3,0,0", run.Saved("StoreData_DailyGift"));
        // A new play of the same save shows no gift and pays nothing more.
        Assert.DoesNotContain("ButtonReceive", run.Play("GameLevelSelect", "wait 1", "screen"));
        Assert.Equal(LevelData.DailyGiftData[0][2][1], Coins(run));
    }

    [Fact]
    public void TheMissionsPageListsTheMissionsAndACompletedOnePaysOnce()
    {
        using var run = new HostRun();
        // Three missions drawn; ten weapon switches done since the first was drawn.
        run.Seed(("MissionEvent", "0,0,0,0,4;1,1,0,0,0;2,5,0,0,0|10"));
        string output = run.Play("GameLevelSelect", "wait 1", "screen", "tap ButtonMission", "wait 2", "screen",
            "tap ButtonClaim1", "tap ButtonClaim1", "wait 2", "tap ButtonClaim1", "screen");
        string[] screens = output.Split("screen of GameLevelSelect:");
        Assert.Contains("sprite MissionAlert", screens[1]);
        // Progress numbers are wrapped in colour markup; the count of 10 comes from the seed's
        // last field.
        Assert.Contains("label Description: Switch weapons [00FF00]10[-] times", screens[2]);
        Assert.Contains("label Description: Buy [00FF00]1[-] secondary weapon", screens[2]);
        Assert.Contains("button ButtonClaim1\n", screens[2]);
        // Mission 2 is not done yet, so its claim is disabled.
        Assert.Contains("button ButtonClaim2 (disabled)", screens[2]);
        Assert.Contains("label MissionCash: 500", screens[3]);
        Assert.Contains("button ButtonClaim1 (disabled)", screens[3]);
        // Claim was tapped three times, yet cash equals one mission's reward, so the claim paid
        // once.
        Assert.Equal(MissionData.getMissionDataGameCash(0), Cash(run));
        string again = run.Play("GameLevelSelect", "wait 1", "screen", "tap ButtonMission", "wait 2", "screen", "tap ButtonClaim1", "tap ButtonMissionBack", "wait 1");
        // On the next visit no alert shows, cash stays the same, and the missions page's Back
        // keeps the level select open.
        Assert.DoesNotContain("sprite MissionAlert", again);
        // The claimed mission's slot holds a new one.
        Assert.DoesNotContain("Switch weapons", again);
        Assert.Contains("button ButtonClaim1 (disabled)", again);
        Assert.DoesNotContain("scene: MainMenu", again);
        Assert.Equal(MissionData.getMissionDataGameCash(0), Cash(run));
    }

    [Fact]
    public void BuyingASecondaryWeaponInTheShopCompletesItsMission()
    {
        using var run = new HostRun();
        // The save starts with 5000 cash and 100 coins, and the secondary-weapon mission at 0.
        run.Seed(("PlayerInfo", "5000,100,15,0,0,0,3,0,0,0,0"), ("MissionEvent", "0,0,0,0,0;1,1,0,0,0;2,5,0,0,0|0"));
        string output = run.Play("GameLevelSelect", "wait 1", "tap ButtonShop", "wait 2", "tap TabSecondary", "tap Revolver", "tap BuyButton",
            "wait 2", "tap Back", "wait 2", "tap ButtonMission", "wait 2", "screen", "tap ButtonClaim2", "wait 2");
        Assert.Contains("label Progress: [00FF00]1[-]/1", output);
        // Cash is 5000 less 2500 for the revolver plus mission 1's reward, paid once on claiming.
        Assert.Equal(5000 - 2500 + MissionData.getMissionDataGameCash(1), Cash(run));
    }
}
