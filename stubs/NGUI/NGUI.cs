// Stand-in for NGUI's core widgets and events: widgets keep text, colour, sprite name, size and depth;
// UICamera delivers a tap as OnPress(true), OnPress(false), OnClick; UIButtonMessage sends its function
// to its target; NGUITools.SetActive shows a page's parts as NGUI does. Nothing is drawn.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public int height = 100;
    public int depth;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite = "";
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName)) (target ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>Taps an object as a finger on the screen would: only when a UICamera of its UI root is on, and not on a disabled button.</summary>
    public static bool Tap(GameObject target)
    {
        if (!Touchable(target)) return false;
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
        return true;
    }

    /// <summary>A finger pressed on the object, moved by delta and lifted, as Tap allows it.</summary>
    public static bool Drag(GameObject target, Vector2 delta)
    {
        if (!Touchable(target)) return false;
        target.SendMessage("OnPress", true);
        target.SendMessage("OnDrag", delta);
        target.SendMessage("OnPress", false);
        return true;
    }

    static bool Touchable(GameObject target)
    {
        UICamera[] cameras = target.transform.root.GetComponentsInChildren<UICamera>(true);
        if (cameras.Length == 0) cameras = FindObjectsOfType(typeof(UICamera)).Cast<UICamera>().ToArray();
        UIButton button = target.GetComponent<UIButton>();
        return cameras.Any(c => c.isActiveAndEnabled) && !(button && !button.isEnabled);
    }
}

public static class NGUITools
{
    /// <summary>
    /// As NGUI does: hiding hides the object only; showing shows it and, when none of its children
    /// is shown, all of them (the same rule going down), so a shown page keeps its own hidden parts.
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (!go) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        if (t.Cast<Transform>().Any(child => child.gameObject.activeSelf)) return;
        foreach (Transform child in t) Activate(child);
    }
}

/// <summary>Lays its active children out in rows of `columns` (0: one row), in name order, spaced by their widget size plus padding.</summary>
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    public void Reposition()
    {
        repositionNow = false;
        Transform[] children = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderBy(t => t.name).ToArray();
        for (int i = 0; i < children.Length; i++)
        {
            UIWidget widget = children[i].GetComponentInChildren<UIWidget>();
            float w = (widget ? widget.width : 0) + 2 * padding.x, h = (widget ? widget.height : 0) + 2 * padding.y;
            int column = columns > 0 ? i % columns : i, row = columns > 0 ? i / columns : 0;
            children[i].localPosition = new Vector3(column * w, -row * h, 0);
        }
    }

    void LateUpdate()
    {
        if (repositionNow) Reposition();
    }
}

/// <summary>Turns the press, click and drag messages an object receives into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    void OnClick() => onClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}
