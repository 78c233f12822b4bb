using UnityEngine;

/// <summary>The developer test scenes, each opened by its script's name and driven as the host drives it.</summary>
public class DebugSceneTests
{
    // The store's folder is fixed once for the process; another test class may have named it first.
    static DebugSceneTests()
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("debug-data-").FullName);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(1f / 30f);
    }

    /// <summary>Opens a scene of the host's table in this process.</summary>
    static void Open(string scene)
    {
        EngineLoop.Reset();
        ConstInstance.instance = null;
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start(scene);
        Frames(2);
    }

    static void Gui(string text)
    {
        GUI.Press(text);
        Frames(1);
    }

    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void ShowFpsShowsItsCountersAndAddsAndRemovesClones()
    {
        using var run = new HostRun();
        string output = run.Play("ShowFps", "wait 1", "gui Add(0)", "gui Add(1)", "gui Del", "gui animation:True", "wait 0.1", "screen");
        Assert.Contains("text ShowFps: Vps:29999Fps:29", output);
        Assert.Contains("gui button: Add(1)", output);
        Assert.Contains("gui button: animation:False", output);
        Assert.DoesNotContain("No OnGUI button", output);
    }

    [Fact]
    public void TestScriptGUISwitchesCollidersAndRenderersTimeAndScenes()
    {
        Open("TestScriptGUI");
        Gui("Enable/Disable");
        Gui("Disable Building");
        Assert.False(Find<Collider>("Building").enabled);
        Assert.True(Find<Collider>("Enemy").enabled);
        Gui("Disable All");
        Assert.False(Find<Collider>("Enemy").enabled);
        Gui("Enable All");
        Assert.True(Find<Collider>("Building").enabled && Find<Collider>("Enemy").enabled);
        Gui("Disable Rander");
        Assert.False(Find<Renderer>("Building").enabled || Find<Renderer>("Enemy").enabled);
        Gui("Time + 0.1");
        Assert.Equal(1.1f, Time.timeScale, 3);
        Gui("(1.1)Time set 1");
        Assert.Equal(1f, Time.timeScale);
        Gui("Restart Game");
        Frames(1);
        Assert.True(Find<Renderer>("Building").enabled);
        Gui("Enable/Disable");
        Gui("Next Stage");
        Frames(1);
        Assert.Equal(Scenes.Names[Array.IndexOf(Scenes.Names, "TestScriptGUI") + 1], Application.loadedLevelName);
        EngineLoop.Reset();
    }

    [Fact]
    public void ObjectInstantiateThrowsAClonePerHalfSecond()
    {
        Open("objectInstantiate");
        Frames(35);
        Rigidbody[] thrown = UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToArray();
        Assert.Equal(2, thrown.Length);
        Assert.All(thrown, r => Assert.Equal("Box(Clone)", r.name));
        Assert.All(thrown, r => Assert.NotEqual(0f, r.angularVelocity.y));
        EngineLoop.Reset();
    }
}
