/// <summary>The main menu: its pages, achievements, help (mail, gift codes), options and quitting.</summary>
public class MainMenuTests
{
    /// <summary>
    /// Parses the second comma-separated field of the saved player info, which the achievement and
    /// gift-code tests read as the coin count.
    /// </summary>
    static int SavedCoin(HostRun run) => int.Parse(run.Saved("StoreData_PlayerInfo").Split(',')[1]);

    [Fact]
    public void EachPageOpensAndComesBack()
    {
        using var run = new HostRun();
        // Each chunk after the split holds one dump plus whatever the later taps log before the
        // next dump; opened pages land at odd indices 1, 3, 5, 7 and the returns to the menu at
        // even indices 2, 4, 6, 8.
        string[] screens = run.Play("MainMenu", "wait 1", "tap ButtonOption", "screen", "tap ButtonBack", "screen",
            "tap ButtonAchievement", "tap ButtonLeaderboards", "tap ButtonAchievements", "screen", "key Escape", "screen",
            "tap ButtonHelp", "screen", "tap ButtonBack", "screen",
            "tap ButtonRating", "screen", "tap ButtonLater", "screen").Split("screen of MainMenu:");
        Assert.Contains("label SoundVolume: 10", screens[1]);
        // The leaderboard and achievement taps come after the second dump, so their log lines fall
        // in screens[2] and not in the achievement page's own dump.
        Assert.Contains("Play Games: leaderboards", screens[2]);
        Assert.Contains("Play Games: achievements", screens[2]);
        Assert.Contains("label Name: Pistol Master 1", screens[3]);
        Assert.Contains("button TabItems", screens[5]);
        Assert.Contains("button ButtonRate", screens[7]);
        // Back on a page comes back to the menu without also asking to quit.
        foreach (int back in new[] { 2, 4, 6, 8 })
        {
            Assert.Contains("button ButtonPlay", screens[back]);
            Assert.DoesNotContain("ExitInfo", screens[back]);
        }
    }

    [Fact]
    public void PlayGunShopAndStoreLoadTheirScenes()
    {
        using var run = new HostRun();
        Assert.Contains("scene: GameLevelSelect", run.Play("MainMenu", "tap ButtonPlay", "wait 1"));
        Assert.Contains("scene: GunShop", run.Play("MainMenu", "tap ButtonGunShop", "wait 1"));
        Assert.Contains("scene: IAPStore", run.Play("MainMenu", "tap ButtonStore", "wait 1"));
    }

    [Fact]
    public void AReachedAchievementPaysItsAwardOnce()
    {
        using var run = new HostRun();
        // The pistol row: 100 kills, its first tier's target.
        run.Seed(("Achievement", "0,100,0,0,100,0,0,100,0;0"));
        // The first award tap pays tier 1's 5 coins and moves the row to tier 2, whose target is
        // 500; the second tap, at 100 of 500, is ignored.
        string output = run.Play("MainMenu", "tap ButtonAchievement", "screen", "tap ButtonAward", "screen", "tap ButtonAward");
        string[] screens = output.Split("screen of MainMenu:");
        Assert.Contains("label Name: Pistol Master 1", screens[1]);
        // Matching the exact text with its newlines pins the award button directly under the award
        // value of 5 in the dump.
        Assert.Contains("label AwardValue: 5\n  button ButtonAward\n", screens[1]);
        Assert.Contains("label Coin: 5", screens[2]);
        Assert.Contains("label Name: Pistol Master 2", screens[2]);
        Assert.Contains("label Value: [00FF00]100[-]/500", screens[2]);
        // The ignored-tap message lands in screens[2] because the third tap comes after the second
        // dump.
        Assert.Contains("tap ignored: ButtonAward", screens[2]);
        Assert.Equal(5, SavedCoin(run));

        // A fresh Play reloads the saved progress: the row still reads tier 2, its award cannot be
        // tapped, and the coin stays at 5.
        string later = run.Play("MainMenu", "tap ButtonAchievement", "screen", "tap ButtonAward");
        Assert.Contains("label Name: Pistol Master 2", later);
        Assert.Contains("tap ignored: ButtonAward", later);
        Assert.Equal(5, SavedCoin(run));
    }

    [Fact]
    public void TheHelpMailButtonOpensTheMailAddress()
    {
        using var run = new HostRun();
        // The mail button sits on the credits tab of the help page, so the tab is tapped before
        // it.
        string output = run.Play("MainMenu", "tap ButtonHelp", "tap TabCredits", "tap ButtonMail");
        Assert.Contains("OpenURL: mailto:support@example.com", output);
    }

    [Fact]
    public void AGiftCodePaysItsRewardOnce()
    {
        using var run = new HostRun();
        // The reward file is tab-separated: a record kind, then key=value fields for code, type,
        // value, info and received; with received=false the code can be claimed, and its value of
        // 100 ends up in the saved coin field.
        File.WriteAllText(Path.Combine(run.DataDir, "ParseData.txt"), "GameReward\tcode=WELCOME100\ttype=0\tvalue=100\tinfo=Welcome\treceived=false\n");
        // The one-second waits let each claim finish before its dump; the second claim of the same
        // code gets the already-received text.
        string output = run.Play("MainMenu", "tap ButtonHelp", "tap ButtonEvent", "type CodeInput WELCOME100",
            "tap ButtonEventGet", "wait 1", "screen", "tap ButtonEventGet", "wait 1", "screen");
        string[] screens = output.Split("screen of MainMenu:");
        Assert.Contains("label ResultText: You received 100 Diamonds!", screens[1]);
        Assert.Contains("label ResultText: This reward has already been received.", screens[2]);
        Assert.Equal(100, SavedCoin(run));

        // Repeating the claim in a new Play shows the received state was saved and not only held
        // by that scene.
        string later = run.Play("MainMenu", "tap ButtonHelp", "tap ButtonEvent", "type CodeInput WELCOME100",
            "tap ButtonEventGet", "wait 1", "screen");
        Assert.Contains("label ResultText: This reward has already been received.", later);
        Assert.Equal(100, SavedCoin(run));
    }

    [Fact]
    public void AWrongCodeShowsTheFailureTextAndAnEmptyOnePaysNothing()
    {
        using var run = new HostRun();
        // The first claim is made with the input left empty, which only brings up the prompt text;
        // neither claim logs a coin update.
        string output = run.Play("MainMenu", "tap ButtonHelp", "tap ButtonEvent", "tap ButtonEventGet", "wait 1", "screen",
            "type CodeInput NOSUCHCODE", "tap ButtonEventGet", "wait 1", "screen");
        string[] screens = output.Split("screen of MainMenu:");
        Assert.Contains("label ResultText: Enter your reward code", screens[1]);
        Assert.Contains("label ResultText: This code does not exist.", screens[2]);
        Assert.DoesNotContain("updatePlayerCoin", output);
    }

    [Fact]
    public void AChangedOptionIsStillSetAfterARestart()
    {
        using var run = new HostRun();
        // Volume starts at 10, so one step down gives 9, and one step down in control mode reads
        // Relative; the second Play then reads both values back.
        run.Play("MainMenu", "tap ButtonOption", "tap SoundVolumeDown", "tap ControlModeDown", "tap ButtonBack");
        string later = run.Play("MainMenu", "tap ButtonOption", "screen");
        Assert.Contains("label SoundVolume: 9", later);
        Assert.Contains("label ControlMode: Relative", later);
    }

    [Fact]
    public void BackThenConfirmQuits()
    {
        using var run = new HostRun();
        // Escape opens the quit prompt, cancel closes it, then Escape and OK quit; the last screen
        // command comes after the quit and produces no dump, so the split yields only three parts.
        string output = run.Play("MainMenu", "key Escape", "screen", "tap ButtonExitCancel", "screen", "key Escape", "tap ButtonExitOK", "screen");
        string[] screens = output.Split("screen of MainMenu:");
        Assert.Contains("label ExitInfo: Do you want to quit?", screens[1]);
        Assert.DoesNotContain("ExitInfo", screens[2]);
        Assert.Contains("Application.Quit", screens[2]);
        Assert.Equal(3, screens.Length);
    }
}
