using UnityEngine;

/// <summary>
/// The modes with their own rule, each on its level scene from the host's scene table: Survival
/// (1-2) and Assault (3-1) are won by living out their time and lost by dying; a Boss level (1-5
/// Terminator, 2-5 Ghost Rider, 3-5 Iron Man) is won by the boss's death and lost when its time
/// runs out.
/// </summary>
public class ModesTests
{
    static ModesTests() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("modes-data-").FullName);

    static GameControl StartLevel(string scene)
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        EngineLoop.Reset();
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
    public void ATimedModeIsLostByDyingBeforeTheTimeIsUp(string scene)
    {
        GameControl control = StartLevel(scene);
        Frames(10);
        control.applyDamage(1000);
        // The revive prompt runs out, then the result.
        Frames(10);
        Assert.True(ResultShown(control));
        Assert.False(Won());
    }
}
