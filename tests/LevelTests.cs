using System.Text.RegularExpressions;

/// <summary>
/// A campaign level (1-1, the scene Level_1_0): mission tips, enemy waves that shoot the player,
/// aiming and firing, ammo and reload.
/// </summary>
public class LevelTests
{
    // The two touches close the mission tips and the level 1-1 help.
    static readonly string[] Start = { "wait 1", "touch", "wait 1", "touch" };

    static string Play(HostRun run, params string[] commands) => run.Play("Level_1_0", Start.Concat(commands).ToArray());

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
}
