/// <summary>The title scene: logos, version label, continue, and the cloud-save question.</summary>
public class MainLogoTests
{
    /// <summary>
    /// Reads the saved game settings as a comma-separated list and parses the field at the
    /// CloudSave index; the tests expect 0 after Cancel and 1 after Enable.
    /// </summary>
    static int CloudSaveSetting(HostRun run) =>
        int.Parse(run.Saved("StoreData_GameSettings").Split(',')[(int)GameSetting.CloudSave]);

    [Fact]
    public void LogosFadeToTheTitleAndATouchLoadsTheMainMenu()
    {
        using var run = new HostRun();
        // One second in, the logo sprite is up and the version label has not appeared yet.
        string early = run.Play("MainLogo", "wait 1", "screen");
        Assert.Contains("sprite Logo: logo", early);
        Assert.DoesNotContain("label Version", early);

        // After six seconds the logos have given way to the title; the cancel tap answers the
        // cloud-save question first, so the following touch can load the main menu.
        string output = run.Play("MainLogo", "wait 6", "screen", "tap ButtonCancel", "touch", "wait 2");
        Assert.Contains("label Version: v1.0.0(1)", output);
        Assert.DoesNotContain("sprite Logo: logo", output);

        Assert.Contains("scene: MainMenu", output);
    }

    [Fact]
    public void CloudSaveQuestionIsAskedOnceAndCancelStoresOff()
    {
        using var run = new HostRun();
        string first = run.Play("MainLogo", "wait 6", "screen", "touch", "tap ButtonCancel", "screen");
        // Splitting on the dump header leaves screens[1] as the dump before Cancel and screens[2]
        // as the one after it; screens[0] is whatever was logged before the first dump.
        string[] screens = first.Split("screen of MainLogo:");
        Assert.Contains("label ConfirmTitle: Cloud Save", screens[1]);
        Assert.DoesNotContain("scene: MainMenu", first);
        Assert.DoesNotContain("ConfirmTitle", screens[2]);
        Assert.Equal(0, CloudSaveSetting(run));

        // A second Play on the same run relies on the answer stored by the first, so the question
        // is not asked again.
        string later = run.Play("MainLogo", "wait 6", "screen");
        Assert.DoesNotContain("ConfirmTitle", later);
    }

    [Fact]
    public void EnableSignsInAndStoresOn()
    {
        using var run = new HostRun();
        // Enable is tapped with no dump before it; the sign-in event is logged and the setting
        // reads 1.
        string first = run.Play("MainLogo", "wait 6", "tap ButtonEnable", "screen");
        Assert.Contains("authenticationSucceededEvent", first);
        Assert.DoesNotContain("ConfirmTitle", first);
        Assert.Equal(1, CloudSaveSetting(run));
        Assert.DoesNotContain("ConfirmTitle", run.Play("MainLogo", "wait 6", "screen"));
    }
}
