using System.Text.RegularExpressions;
using UnityEngine;
using static HostRun;
using static InProcess;

/// <summary>
/// The modes with their own rule, each on its level scene: Survival (1-2) and Assault (3-1) won by
/// living out their time; Boss (1-5, 2-5, 3-5) won by the boss's death, lost when its time runs out;
/// Hostage (1-3) won by the hostages saved, lost by three shot; VIP (2-1) won at its exit, lost by its
/// death; Snipe (2-3) won by clearing its waves (a death ends every mode as LevelTests' 1-1). Wins and
/// shots via the host; the others in-process. And a mole (3-2) comes up again at another hole.
/// </summary>
public class ModesTests
{
    static GameControl Open(string scene)
    {
        // The bosses' ways are shuffled: the same each run.
        GameControl control = StartLevel(scene, () => UnityEngine.Random.InitState(1));
        passes = ConstInstance.currentPassingCount;
        return control;
    }

    static bool ResultShown(GameControl control) => control.gameResultHandler.resultPanel.gameObject.activeSelf;

    static int passes;

    /// <summary>A win counts one more level passed (for the rating prompt); a loss does not.</summary>
    static bool Won() => ConstInstance.currentPassingCount == passes - 1;

    /// <summary>The heads of the snipers and grenadiers in their cover at x -3 and 3 (z 28).</summary>
    static readonly (int, int)[] Far = { (421, 352), (539, 352) };

    /// <summary>A bought heavy machine gun (row 9), its damage fully upgraded, 500 bullets.</summary>
    static void HeavyMachineGun(HostRun run) =>
        run.Seed(("PlayerInfo", "0,0,9,0,0,0"), ("Equipments", ";;;;;;;;;9,2,500,3"));

    [Theory]
    [InlineData("Level_1_1", 90)]
    [InlineData("Level_3_0", 120)]
    public void ATimedModeIsWonByLivingOutItsTime(string scene, int seconds)
    {
        using var run = new HostRun(opens: scene);
        HeavyMachineGun(run);
        // The player shoots at the soldiers and the far cover (a round of six shots is 2 s) until 10 s are left.
        string[] parts = run.Play(scene, Start.Concat(Shots((seconds - 10) / 2, "0.23", Heads.Concat(Far).ToArray())).Append("screen").Append("wait 20").ToArray())
            .Split("screen of");
        Assert.Contains("killNpc", parts[0]);
        Assert.DoesNotContain("doGameOver", parts[0]);
        Assert.Contains("doGameOver: LEVEL_CLEAR", parts[1]);
    }

    [Theory]
    [InlineData("Level_1_4", "boss_terminator_01")]
    [InlineData("Level_2_4", "boss_ghostrider_02")]
    [InlineData("Level_3_4", "boss_ironman_01")]
    public void EachBossShotThroughItsWeaponStepsToItsDeathWins(string scene, string boss)
    {
        using var run = new HostRun(opens: scene);
        HeavyMachineGun(run);
        // The boss stands at x -5, -2, 2 or 5 (z 18 to 22): a shot at each.
        string output = run.Play(scene, Start.Append("wait 4").Concat(Shots(50, "0.1", (342, 334), (425, 334), (535, 334), (618, 334))).ToArray());
        Assert.Contains(boss + "(Clone)do_SwitchAIMode() outWeapon", output);
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
    }

    [Fact]
    public void ABossLevelWarnsOfTheBossAndIsLostWhenItsTimeRunsOut()
    {
        GameControl control = Open("Level_1_4");
        var colours = new HashSet<Color>();
        // The warning flashes for its first seconds, then stays white.
        for (int frame = 0; frame < 30 * 5; frame++)
        {
            colours.Add(control.gui_gameModeText2[4].color);
            Frames(1f / 30);
        }
        for (int t = 0; t < 180; t++)
        {
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(1);
        }
        Assert.Contains(Color.red, colours);
        Assert.Equal(Color.white, control.gui_gameModeText2[4].color);
        Frames(10);
        Assert.True(ResultShown(control));
        Assert.False(Won());
    }

    [Fact]
    public void HostagesWhoRunTheirWayAreSavedAndWinTheLevel()
    {
        using var run = new HostRun(opens: "Level_1_2");
        // The player holds fire as they run across; the HUD counts each saved.
        string output = run.Play("Level_1_2", Start.Concat(new[] { "wait 10", "screen", "wait 30" }).ToArray());
        Assert.Contains("label ModeText0: 4/5", output);
        Assert.DoesNotContain("killNpc", output);
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
    }

    [Fact]
    public void ThreeHostagesShotLoseTheLevel()
    {
        using var run = new HostRun(opens: "Level_1_2");
        // Shots across the hostages' way (z 16, body height) at x -4, 0 and 4.
        string output = run.Play("Level_1_2", Start.Concat(Shots(10, "0.1", (341, 348), (480, 348), (618, 348))).ToArray());
        // Three hostages down, none a kill of the player's.
        Assert.Equal(3, Regex.Matches(output, @"killNpc hostage_01\(Clone\), kills 0,").Count);
        Assert.Contains("doGameOver: LEVEL_FAIL", output);
    }

    [Fact]
    public void TheVipEscortedToItsExitWinsTheLevel()
    {
        using var run = new HostRun(opens: "Level_2_0");
        // A minute of shots at the waves; the VIP walks its 300 m at 1 m/s.
        string output = run.Play("Level_2_0", Start.Concat(Shots(30, "0.4", Heads)).Append("wait 260").ToArray());
        Assert.Contains("AI_VIP Play Thanks!", output);
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
    }

    [Fact]
    public void TheVipSetsOffRunningUntilItsBound()
    {
        AI_VIP vip = Open("Level_2_0").ai_VIP;
        for (int frame = 0; frame < 30 * 5 && vip.targetedStatus != AI_HOSTAGE_BASE.TARGET_AVAILABLE; frame++) Frames(1f / 30);
        Frames(0.2f);
        float x = vip.transform.position.x;
        Frames(1);
        // Its run speed, 2.5 m/s (its 2 s of running after a hit are no speed).
        Assert.Equal(2.5f, x - vip.transform.position.x, 1);
    }

    [Fact]
    public void TheVipShotDownByTheEnemiesLosesTheLevel()
    {
        GameControl control = Open("Level_2_0");
        Frames(10);
        ModelHP vip = control.ai_VIP.GetComponent<ModelHP>();
        // The enemies' shots at the hostage they aim at.
        while (vip.getHP() > 0) vip.applyDamage(50f);
        Frames(10);
        Assert.True(ResultShown(control));
        Assert.False(Won());
    }

    [Fact]
    public void ASnipeLevelIsWonByClearingEveryWave()
    {
        using var run = new HostRun(opens: "Level_2_2");
        // The snipers' heads in their cover, a shot each second.
        string output = run.Play("Level_2_2", Start.Concat(Shots(40, "1", Far)).ToArray());
        // From their cover, inside the attack areas, the snipers fire back.
        Assert.Contains("character_04(Clone)-> start Attack", output);
        Assert.Contains("wave 4/4", output);
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
    }

    [Fact]
    public void AMoleSinksAndComesUpAtAnotherHole()
    {
        GameControl control = Open("Level_3_1");
        GameObject mole = null;
        var holes = new HashSet<float>();
        for (int frame = 0; frame < 30 * 40; frame++)
        {
            mole = mole ?? control.NpcObject.FirstOrDefault(n => n && n.GetComponent<AI_ENEMY_MOLE>());
            if (mole && mole.transform.position.y > -0.1f) holes.Add(Mathf.Round(mole.transform.position.x));
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(1f / 30);
        }
        Assert.True(holes.Count >= 2);
    }

    [Fact]
    public void AMoleOrderedToWithdrawLeavesForGood()
    {
        // The shotgun mole rises at 2, fewer than the 3 times it comes up.
        float[] data = (float[])((object[])LevelData.NPC_AI_DATA[17][(int)AI_DATA.MOLE_SHOTGUN_01 % 100][0])[0];
        float speed = data[0];
        data[0] = 2;
        try
        {
            GameControl control = Open("Level_3_1");
            GameObject mole = null;
            for (int frame = 0; frame < 30 * 20 && !(mole && mole.transform.position.y > -0.1f); frame++)
            {
                mole = mole ?? control.NpcObject.FirstOrDefault(n => n && n.GetComponent<AI_ENEMY_MOLE>());
                Frames(1f / 30);
            }
            mole.GetComponent<AI_ENEMY_MOLE>().setWITHDRAW();
            bool sunk = false, upAgain = false;
            for (int frame = 0; frame < 30 * 10 && mole; frame++)
            {
                sunk |= mole.transform.position.y < -1.9f;
                upAgain |= sunk && mole.transform.position.y > -0.1f;
                ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
                Frames(1f / 30);
            }
            Assert.False(upAgain);
        }
        finally { data[0] = speed; }
    }
}
