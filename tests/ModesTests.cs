using UnityEngine;

/// <summary>
/// The modes with their own rule, each on its level scene from the host's scene table: Survival
/// (1-2) and Assault (3-1) are won by living out their time and lost by dying; a Boss level (1-5
/// Terminator, 2-5 Ghost Rider, 3-5 Iron Man) is won by the boss's death and lost when its time
/// runs out, after the boss warning; Hostage (1-3) by the hostages saved, lost by those shot; VIP
/// (2-1) by the VIP reaching its exit, lost by its death; Snipe (2-3) by clearing its waves, lost by
/// dying. And a mole (3-2) comes up again at another hole.
/// </summary>
public class ModesTests
{
    static ModesTests() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("modes-data-").FullName);

    static GameControl StartLevel(string scene)
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        ConstInstance.hasTeaching = 1;
        EngineLoop.Reset();
        // The bosses' ways are shuffled: the same each run.
        UnityEngine.Random.InitState(1);
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start(scene);
        Frames(1);
        Input.Touch(new Vector2(480, 320));
        Frames(3);
        passes = ConstInstance.currentPassingCount;
        return (GameControl)ConstInstance.gameControl;
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++) EngineLoop.Frame(1f / 30);
    }

    static bool ResultShown(GameControl control) => control.gameResultHandler.resultPanel.gameObject.activeSelf;

    static int passes;

    /// <summary>The result of a win counts one more level passed (for the rating prompt); a loss does not.</summary>
    static bool Won() => ConstInstance.currentPassingCount == passes - 1;

    [Theory]
    [InlineData("Level_1_1", 90)]
    [InlineData("Level_3_0", 120)]
    public void ATimedModeIsWonByLivingOutItsTime(string scene, int seconds)
    {
        GameControl control = StartLevel(scene);
        // The player holds out: one enemy down every two seconds.
        for (int t = 0; t < seconds - 10; t += 2)
        {
            Frames(2);
            control.testEnemyDead();
            Assert.False(ResultShown(control));
        }
        Frames(20);
        Assert.True(ConstInstance.playerInfo.hp > 0);
        Assert.True(ResultShown(control));
        Assert.True(Won());
    }

    [Theory]
    [InlineData("Level_1_1")]
    [InlineData("Level_3_0")]
    [InlineData("Level_2_2")]
    public void ATimedOrSnipeLevelIsLostByDying(string scene)
    {
        GameControl control = StartLevel(scene);
        Frames(10);
        control.applyDamage(1000);
        // The revive prompt runs out, then the result.
        Frames(10);
        Assert.True(ResultShown(control));
        Assert.False(Won());
    }

    [Theory]
    [InlineData("Level_1_4", "boss_terminator_01")]
    [InlineData("Level_2_4", "boss_ghostrider_02")]
    [InlineData("Level_3_4", "boss_ironman_01")]
    public void EachBossShotThroughItsWeaponStepsToItsDeathWins(string scene, string boss)
    {
        using var run = new HostRun();
        // A bought heavy machine gun (row 9), its damage fully upgraded, 500 bullets.
        File.AppendAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"), "StoreData_PlayerInfo\t" + Uri.EscapeDataString("0,0,9,0,0,0")
            + "\nStoreData_Equipments\t" + Uri.EscapeDataString(";;;;;;;;;9,2,500,3") + "\n");
        // The boss stands at x -5, -2, 2 or 5 (z 18 to 22): a shot at each.
        var shots = Enumerable.Repeat(new[] { 342, 425, 535, 618 }, 50).SelectMany(xs => xs)
            .SelectMany(x => new[] { "touch " + x + " 334", "tap ButtonFire", "wait 0.1" });
        string output = run.Play(scene, new[] { "wait 1", "touch", "wait 1", "touch", "wait 4" }.Concat(shots).ToArray());
        Assert.Contains(boss + "(Clone)do_SwitchAIMode() outWeapon", output);
        Assert.Contains("doGameOver: LEVEL_CLEAR", output);
    }

    [Fact]
    public void ABossLevelWarnsOfTheBossAndIsLostWhenItsTimeRunsOut()
    {
        GameControl control = StartLevel("Level_1_4");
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
    public void HostagesWhoRunTheirWayAreSavedAndFiveSavedWinTheLevel()
    {
        GameControl control = StartLevel("Level_1_2");
        for (int t = 0; t < 120 && !ResultShown(control); t++)
        {
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(1);
        }
        Assert.True(ResultShown(control));
        Assert.True(Won());
        Assert.Equal(0, ConstInstance.playerInfo.casualtyCount);
    }

    [Fact]
    public void EachHostageShotIsACasualtyAndThreeLoseTheLevel()
    {
        GameControl control = StartLevel("Level_1_2");
        int shot = 0;
        for (int frame = 0; frame < 30 * 60 && shot < 3; frame++)
        {
            foreach (GameObject npc in control.NpcObject)
                if (npc && npc.layer == LayerMask.NameToLayer("Hostage") && npc.GetComponent<ModelHP>().getHP() > 0)
                {
                    // A shot at a hostage, as the weapons give it: no kill of the player's.
                    npc.GetComponent<ModelHP>().applyDamage(1000, false, HurtKind.Gun, 100, 0.5f, npc.transform.position, true);
                    Assert.Equal(++shot, ConstInstance.playerInfo.casualtyCount);
                    break;
                }
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(1f / 30);
        }
        Assert.Equal(0, ConstInstance.playerInfo.kill);
        Frames(10);
        Assert.True(ResultShown(control));
        Assert.False(Won());
    }

    [Fact]
    public void TheVipEscortedToItsExitWinsTheLevel()
    {
        GameControl control = StartLevel("Level_2_0");
        for (int t = 0; t < 600 && !ResultShown(control); t += 2)
        {
            control.testEnemyDead();
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(2);
        }
        Assert.True(ResultShown(control));
        Assert.True(Won());
    }

    [Fact]
    public void TheVipShotDownByTheEnemiesLosesTheLevel()
    {
        GameControl control = StartLevel("Level_2_0");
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
        GameControl control = StartLevel("Level_2_2");
        for (int t = 0; t < 600 && !ResultShown(control); t++)
        {
            control.testEnemyDead();
            ConstInstance.playerInfo.updateHP(PlayerInfo.MAX_HP);
            Frames(1);
        }
        Assert.True(ResultShown(control));
        Assert.True(Won());
    }

    [Fact]
    public void AMoleSinksAndComesUpAtAnotherHole()
    {
        GameControl control = StartLevel("Level_3_1");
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
}
