// Stand-in for UnityEngine's Input (touches, mouse, keys fed by the host's commands) and the immediate
// GUI (GUI.Button / Label / HorizontalSlider record what is shown; the host presses a button by its text).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, C, E, R, T, X, LeftControl, LeftAlt }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        /// <summary>The finger's next frames, one a frame: moved, then lifted.</summary>
        static readonly Queue<Touch> coming = new Queue<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool anyKeyDown => down.Count > 0 || touches.Any(t => t.phase == TouchPhase.Began);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>The input manager's default keys of the virtual buttons.</summary>
        static readonly Dictionary<string, KeyCode> buttonKeys = new Dictionary<string, KeyCode> { { "Fire1", KeyCode.LeftControl }, { "Fire2", KeyCode.LeftAlt } };
        public static bool GetButton(string name) => buttonKeys.TryGetValue(name, out KeyCode key) && held.Contains(key);

        /// <summary>Host: a touch at a screen point, down this frame and up the next.</summary>
        public static void Touch(Vector2 at) => Drag(at, at);
        /// <summary>Host: a finger down at one point this frame, moved to the other the next (when they differ), lifted the frame after.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            mousePosition = from;
            touches.Add(new Touch { position = from, phase = TouchPhase.Began });
            if (to != from) coming.Enqueue(new Touch { position = to, deltaPosition = to - from, phase = TouchPhase.Moved });
            coming.Enqueue(new Touch { position = to, phase = TouchPhase.Ended });
        }
        /// <summary>Host: a key pressed this frame and released the next.</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        internal static void EndFrame()
        {
            touches.Clear();
            if (coming.Count > 0) touches.Add(coming.Dequeue());
            up.Clear();
            up.UnionWith(held);
            held.Clear();
            down.Clear();
        }
    }

    public static class GUI
    {
        static readonly List<string> shown = new List<string>();
        static string pressed;

        /// <summary>What the last frame's OnGUI showed, one entry a control.</summary>
        public static string[] Shown { get; private set; } = new string[0];
        /// <summary>Host: press the button with this text in the next OnGUI pass.</summary>
        public static void Press(string text) => pressed = text;

        internal static void BeginFrame() => shown.Clear();
        internal static void EndFrame()
        {
            Shown = shown.ToArray();
            if (pressed != null && !Shown.Contains("button: " + pressed)) Debug.Log("No OnGUI button '" + pressed + "'");
            pressed = null;
        }

        public static bool Button(Rect position, string text)
        {
            shown.Add("button: " + text);
            return pressed == text;
        }
        public static void Label(Rect position, string text) => shown.Add("label: " + text);
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            shown.Add("slider: " + value);
            return value;
        }
    }
}
