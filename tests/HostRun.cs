using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;

// Tests that call the game in this process share its static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the host (the README's start) on a scene with commands, against one data folder.</summary>
public sealed class HostRun : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("game-data-").FullName;

    /// <summary>
    /// A new player plays the tutorial first; the other jobs start with it done. The tests aim where
    /// they touch: the Touch control mode (Relative, the default, aims by drags). The start plays only
    /// a level the save has open: opens is a level scene (Level_MAIN_SUB) the save opens.
    /// </summary>
    public HostRun(bool tutorialDone = true, string opens = null)
    {
        Seed(("GameSettings", ((int)Game_Control.Touch).ToString()));
        if (tutorialDone) Seed(("Teaching", "0,1,0,0"));
        if (opens == null) return;
        int[] level = opens.Split('_').Skip(1).Select(int.Parse).ToArray();
        Seed(("StageStatus", string.Join(",", Enumerable.Repeat(1, level[0] + 1))), ("LevleStatus", new string('|', level[0]) + new string(';', level[1]) + "1"));
    }

    /// <summary>Save data as an earlier session left it: section name, stored text.</summary>
    public void Seed(params (string section, string text)[] sections) =>
        File.AppendAllLines(Path.Combine(DataDir, "PlayerPrefs.txt"),
            sections.Select(s => Uri.EscapeDataString("StoreData_" + s.section) + "\t" + Uri.EscapeDataString(s.text)));

    /// <summary>Closes a level's mission tips and level 1-1's help.</summary>
    public static readonly string[] Start = { "wait 1", "touch", "wait 1", "touch" };

    /// <summary>The soldiers' heads at x -6, -2, 2, 6 (z 20).</summary>
    public static readonly (int, int)[] Heads = { (314, 366), (425, 366), (535, 366), (646, 366) };

    /// <summary>Aimed shots: a touch at each point in turn, fire, a pause; `rounds` times round.</summary>
    public static IEnumerable<string> Shots(int rounds, string pause, params (int X, int Y)[] points) =>
        Enumerable.Repeat(points, rounds).SelectMany(p => p).SelectMany(p => new[] { "touch " + p.X + " " + p.Y, "tap ButtonFire", "wait " + pause });

    /// <summary>The host's output for these commands, one line a command.</summary>
    public string Play(string scene, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), scene })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["GAME_DATA_DIR"] = DataDir;
        using Process host = Process.Start(start);
        Task<string> output = host.StandardOutput.ReadToEndAsync();
        Task<string> errors = host.StandardError.ReadToEndAsync();
        foreach (string command in commands) host.StandardInput.WriteLine(command);
        host.StandardInput.Close();
        if (!host.WaitForExit(60000)) host.Kill();
        Assert.True(errors.Result == "", errors.Result);
        return output.Result;
    }

    /// <summary>A value the game saved in the PlayerPrefs store.</summary>
    public string Saved(string key) =>
        File.ReadAllLines(Path.Combine(DataDir, "PlayerPrefs.txt")).Select(l => l.Split('\t'))
            .Where(p => Uri.UnescapeDataString(p[0]) == key).Select(p => Uri.UnescapeDataString(p[1])).SingleOrDefault();

    public void Dispose() => Directory.Delete(DataDir, true);
}

/// <summary>In-process runs on the host's scene table, 30 frames a second as the host plays them.</summary>
public static class InProcess
{
    // The store reads its folder once, so it is named before any test touches it.
    [ModuleInitializer]
    internal static void NameTheDataFolder() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-data-").FullName);

    /// <summary>
    /// Opens a level on a fresh save with the tutorial done, aiming by touch as HostRun's (setup runs
    /// just before the scene starts), and closes its mission tips and level 1-1's help with two touches.
    /// </summary>
    public static GameControl StartLevel(string scene = "Level_1_0", Action setup = null)
    {
        PlayerPrefs.DeleteAll();
        ConstInstance.readFile();
        ConstInstance.hasTeaching = 1;
        ConstInstance.GameSettings[(int)GameSetting.ControlMode] = (int)Game_Control.Touch;
        EngineLoop.Reset();
        setup?.Invoke();
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        EngineLoop.Start(scene);
        for (int i = 0; i < 2; i++)
        {
            Frames(1);
            Input.Touch(new Vector2(480, 320));
        }
        Frames(1);
        return (GameControl)ConstInstance.gameControl;
    }

    public static void Frames(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++) EngineLoop.Frame(1f / 30);
    }
}
