// Stand-in for NGUI's tweens and EventDelegate: a tween moves its value from `from` to `to` over its
// duration, then (played once) turns itself off and calls its onFinished delegates. SpringPosition
// moves its object to its target.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public bool oneShot;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        var d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.callback?.Invoke();
            if (d.oneShot) list.Remove(d);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    /// <summary>
    /// Kept but ignored: Update starts at once, unlike NGUI, which holds the tween until the delay
    /// has passed.
    /// </summary>
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    float direction = 1f;

    protected abstract void OnUpdate(float factor);

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        OnUpdate(factor);
    }
    public void Play() => Play(true);
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    void Update()
    {
        // Linear in scaled frame time; NGUI also shapes the factor through the tween's animation
        // curve, which this stub lacks.
        factor += direction * (duration > 0 ? Time.deltaTime / duration : 1f);
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            direction = -direction;
            factor = Mathf.Clamp01(factor);
        }
        bool finished = style == Style.Once && (factor >= 1f || factor <= 0f);
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor);
        if (!finished) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f)
    {
        // Only a widget is tinted, unlike NGUI's TweenColor, which also tints a material or light.
        UIWidget widget = GetComponent<UIWidget>();
        if (widget) widget.color = Color.Lerp(from, to, f);
    }
}

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime * strength);
        if ((transform.localPosition - target).magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}
