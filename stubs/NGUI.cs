// Stand-in for NGUI, the UI kit for Unity that the screens use: widgets, buttons with their click
// delegates, tweens and the carousel centring. Not NGUI; only the members the scripts call, with the
// plain behaviour NGUI documents. Tweens jump to their end at once.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // NGUI sends OnClick to the object that was clicked.
    void OnClick()
    {
        if (isEnabled && enabled) EventDelegate.Execute(onClick);
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.callback();
    }
}

public class UITweener : MonoBehaviour
{
    public float tweenFactor;

    public void ResetToBeginning() { tweenFactor = 0f; }

    public void PlayForward() { Play(true); }

    public void Play(bool forward)
    {
        enabled = true;
        tweenFactor = forward ? 1f : 0f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenScale : UITweener { }

// Plays the tweens of its target, or of its own object when no target is set.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public void Play(bool forward)
    {
        GameObject target = tweenTarget ? tweenTarget : gameObject;
        foreach (UITweener tween in target.GetComponents<UITweener>()) tween.Play(forward);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target) { centeredObject = target.gameObject; }
}
