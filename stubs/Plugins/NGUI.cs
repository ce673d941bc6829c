// Stand-in for NGUI (Tasharen Entertainment's UI kit for Unity): only what the game's scripts and
// the scene builder use — EventDelegate, the tweens (UITweener, TweenScale, TweenAlpha,
// TweenPosition), the widgets (UIWidget, UISprite, UILabel, UITexture), UIButton and
// NGUITools.SetActiveSelf. Nothing is drawn: the widgets only hold their values.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// A callback set in the inspector: a method, by name, on a component. Kept as serializable fields
/// so that Instantiate copies it and re-points target at the clone's component.
/// </summary>
[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>
    /// Calls the named method, whatever its access, with no arguments; a destroyed target does
    /// nothing.
    /// </summary>
    public void Execute()
    {
        if (target == null) return;

        MethodInfo method = null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                   BindingFlags.DeclaredOnly;
        for (System.Type type = target.GetType(); type != null && method == null; type = type.BaseType)
        {
            method = type.GetMethod(methodName, flags, null, System.Type.EmptyTypes, null);
        }

        try
        {
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            // Let the caller see the handler's own exception, as a direct call would.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        // By index: a callback may add to the list while it runs.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute();
        }
    }
}

/// <summary>
/// Base of the tweens: plays a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration
/// seconds while enabled, then disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // 1 forward, -1 reverse.
    [HideInInspector] public float playDirection = 1f;
    [HideInInspector] public float tweenFactor = 0f;

    public AnimationOrTween.Direction direction
    {
        get { return playDirection < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    public void Play()
    {
        Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        playDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>
    /// Back to the start of the current direction, shown at once.
    /// </summary>
    public void ResetToBeginning()
    {
        tweenFactor = playDirection < 0f ? 1f : 0f;
        OnUpdate(tweenFactor);
    }

    protected virtual void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor += step * playDirection;

        bool finished = false;
        if (playDirection > 0f && tweenFactor >= 1f)
        {
            tweenFactor = 1f;
            finished = true;
        }
        else if (playDirection < 0f && tweenFactor <= 0f)
        {
            tweenFactor = 0f;
            finished = true;
        }

        OnUpdate(tweenFactor);

        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>
/// Tweens transform.localScale from from to to.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// Tweens transform.localPosition from from to to.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// Tweens an alpha from from to to, applied to the widget (or else the sprite renderer) on the
/// same object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private float mAlpha = 1f;

    public float value
    {
        get { return mAlpha; }
        set
        {
            mAlpha = value;

            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                Color c = widget.color;
                c.a = value;
                widget.color = c;
                return;
            }

            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                Color c = sr.color;
                c.a = value;
                sr.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>
/// Base of the NGUI widgets: a tint and a size in pixels.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>
/// A clickable button: a click runs the onClick callbacks.
/// </summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public static class NGUITools
{
    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
