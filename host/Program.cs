// The start: opens a scene and plays it as the Unity player would, reading commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game from standard input: each line is one command, and after most commands the game
/// advances one frame of FrameStep seconds, so it reacts before the next line is read.
/// </summary>
public static class Program
{
    /// <summary>One frame of play, in seconds.</summary>
    const float FrameStep = 1f / 30f;

    /// <summary>
    /// Returns 1 without starting when the scene is locked, and 0 once play ends; with no argument
    /// the first scene is "MainLogo".
    /// </summary>
    public static int Main(string[] args)
    {
        EngineLoop.SceneBuilder = Scenes.Build;
        EngineLoop.LevelNames = Scenes.Names;
        // Each scene load prints "scene: <name>", so the output records every change of scene.
        EngineLoop.LevelLoaded += name => Console.WriteLine("scene: " + name);
        string scene = args.Length > 0 ? args[0] : "MainLogo";
        if (Scenes.Locked(scene))
        {
            Console.WriteLine(scene + " is locked");
            return 1;
        }
        EngineLoop.Start(scene);
        Frames(1);
        string line;
        // Ends when the game has quit or standard input ends, since ReadLine then gives null;
        // after trimming, a blank or space-only line reaches Run as an empty command.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line.Trim());
        // The game quit or the input ended: the player closes.
        EngineLoop.Quit();
        return 0;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.hasQuit; i++) EngineLoop.Frame(FrameStep);
    }

    static void Run(string line)
    {
        int space = line.IndexOf(' ');
        // The command is the text before the first space and the argument is the trimmed rest:
        // "wait 0.5" gives "wait" and "0.5"; a line without a space has an empty argument.
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "":
                return;
            case "wait":
                // Seconds become whole frames, rounded up: 0.5 / (1/30) = 15 frames, and 0.05
                // gives 1.5, so 2. The invariant culture makes a dot the decimal separator.
                Frames((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / FrameStep));
                return;
            case "tap":
            // A drag whose argument does not split into four parts names an object, which is
            // dragged 40 units to the right; four parts fall through to the coordinate drag below.
            case "drag" when arg.Split(' ').Length != 4:
                GameObject target = Active().FirstOrDefault(g => g.name == arg);
                // The first active object whose name equals the whole argument is used; a false
                // result from UICamera is reported as ignored.
                if (target == null) Console.WriteLine("no active object " + arg);
                else if (!(command == "tap" ? UICamera.Tap(target) : UICamera.Drag(target, new Vector2(40, 0)))) Console.WriteLine(command + " ignored: " + arg);
                break;
            case "type":
                // Splits only once, so the text after the input's name may hold spaces; a name
                // with no text empties the input.
                string[] typed = arg.Split(' ', 2);
                UIInput input = Active().Select(g => g.GetComponent<UIInput>()).FirstOrDefault(i => i && i.name == typed[0]);
                if (input == null) Console.WriteLine("no active input " + typed[0]);
                else input.value = typed.Length > 1 ? typed[1] : "";
                break;
            case "touch":
            case "drag":
                // Empty entries are dropped, so extra spaces don't shift the numbers. With fewer
                // than two numbers the touch lands at the screen centre; four numbers drag from
                // the first pair to the second and run two frames, plus the one after the switch.
                float[] at = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Vector2 from = at.Length >= 2 ? new Vector2(at[0], at[1]) : new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
                Input.Drag(from, at.Length == 4 ? new Vector2(at[2], at[3]) : from);
                Frames(at.Length == 4 ? 2 : 1);
                break;
            case "key":
                // The argument must be a KeyCode member name written exactly, such as "Escape";
                // Enum.Parse throws on any other.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "gui":
                GUI.Press(arg);
                break;
            case "screen":
                PrintScreen();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Tap, drag, type, touch, key and gui break out of the switch to reach this frame, so
        // their effect shows; the other commands return above, and screen runs no frame at all.
        Frames(1);
    }

    static GameObject[] Active() => UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).ToArray();

    /// <summary>Prints the active labels, sprites and buttons, and what OnGUI showed.</summary>
    static void PrintScreen()
    {
        Console.WriteLine("screen of " + Application.loadedLevelName + ":");
        foreach (GameObject go in Active())
        {
            foreach (UILabel label in go.GetComponents<UILabel>().Where(l => l.enabled))
                Console.WriteLine("  label " + go.name + ": " + label.text);
            foreach (UISprite sprite in go.GetComponents<UISprite>().Where(s => s.enabled))
                Console.WriteLine("  sprite " + go.name + ": " + sprite.spriteName);
            foreach (GUIText text in go.GetComponents<GUIText>().Where(t => t.enabled))
                Console.WriteLine("  text " + go.name + ": " + text.text);
            UIButton button = go.GetComponent<UIButton>();
            if (button || go.GetComponent<UIButtonMessage>())
                Console.WriteLine("  button " + go.name + (button && !button.isEnabled ? " (disabled)" : ""));
        }
        foreach (string shown in GUI.Shown) Console.WriteLine("  gui " + shown);
    }
}
