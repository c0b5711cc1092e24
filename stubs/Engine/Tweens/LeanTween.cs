// Stand-in for LeanTween: tweens of an object's transform and delayed calls, advanced each frame by the LeanTween
// component on tweenEmpty, then running their completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only linear and easeOutBack exist in this stub. LeanTween has many more ease types, such as
/// easeInQuad, easeOutElastic and punch.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutBack,
}

// The members in the order TweenActionWrap registers them; it hands their numbers to Lua.
public enum TweenAction
{
    MOVE_X,
    MOVE_Y,
    MOVE_Z,
    MOVE_LOCAL_X,
    MOVE_LOCAL_Y,
    MOVE_LOCAL_Z,
    MOVE_CURVED,
    MOVE_CURVED_LOCAL,
    MOVE_SPLINE,
    MOVE_SPLINE_LOCAL,
    SCALE_X,
    SCALE_Y,
    SCALE_Z,
    ROTATE_X,
    ROTATE_Y,
    ROTATE_Z,
    ROTATE_AROUND,
    ROTATE_AROUND_LOCAL,
    CANVAS_ROTATEAROUND,
    CANVAS_ROTATEAROUND_LOCAL,
    CANVAS_PLAYSPRITE,
    ALPHA,
    TEXT_ALPHA,
    CANVAS_ALPHA,
    CANVASGROUP_ALPHA,
    ALPHA_VERTEX,
    COLOR,
    CALLBACK_COLOR,
    TEXT_COLOR,
    CANVAS_COLOR,
    CANVAS_MOVE_X,
    CANVAS_MOVE_Y,
    CANVAS_MOVE_Z,
    CALLBACK,
    MOVE,
    MOVE_LOCAL,
    MOVE_TO_TRANSFORM,
    ROTATE,
    ROTATE_LOCAL,
    SCALE,
    VALUE3,
    GUI_MOVE,
    GUI_MOVE_MARGIN,
    GUI_SCALE,
    GUI_ALPHA,
    GUI_ROTATE,
    DELAYED_SOUND,
    CANVAS_MOVE,
    CANVAS_SCALE,
}

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float delay;
    internal Vector3 to;
    internal Func<Vector3> getter;
    internal Action<Vector3> setter;
    // The tween moves one axis, kept in x.
    internal bool single;
    internal bool active = true;

    LeanTweenType mEase = LeanTweenType.linear;
    Action mOnComplete;
    Action<object> mOnCompleteObject;
    object mOnCompleteParam;
    Action<float> mOnUpdateFloat;
    Vector3 mFrom;
    float mPassed;
    bool mStarted;

    public LTDescr setOnComplete(Action onComplete)
    {
        mOnComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        mOnCompleteObject = onComplete;
        mOnCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setOnCompleteParam(object onCompleteParam)
    {
        mOnCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        mEase = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    // Called each update with the tweened value (the ratio for a tween of more than one axis).
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        mOnUpdateFloat = onUpdate;
        return this;
    }

    internal void setOnCompleteObject(Action<object> onComplete)
    {
        mOnCompleteObject = onComplete;
    }

    // Advances the tween; true once it has reached its end.
    internal bool update(float delta)
    {
        mPassed += delta;
        if (mPassed < delay)
        {
            return false;
        }
        if (!mStarted)
        {
            mStarted = true;
            if (getter != null)
            {
                mFrom = getter();
            }
        }
        float ratio = time > 0f ? Mathf.Clamp01((mPassed - delay) / time) : 1f;
        float eased = ease(ratio);
        float reported = eased;
        if (setter != null)
        {
            Vector3 val = mFrom + (to - mFrom) * eased;
            setter(val);
            if (single)
            {
                reported = val.x;
            }
        }
        if (mOnUpdateFloat != null)
        {
            mOnUpdateFloat(reported);
        }
        return ratio >= 1f;
    }

    internal void complete()
    {
        if (mOnComplete != null)
        {
            mOnComplete();
        }
        if (mOnCompleteObject != null)
        {
            mOnCompleteObject(mOnCompleteParam);
        }
    }

    float ease(float t)
    {
        if (mEase == LeanTweenType.easeOutBack)
        {
            const float s = 1.70158f;
            t -= 1f;
            return t * t * ((s + 1f) * t + s) + 1f;
        }
        return t;
    }
}

public class LeanTween : MonoBehaviour
{
    // The object that delayed calls belong to; it also carries the component that drives every tween.
    public static GameObject tweenEmpty;

    static List<LTDescr> tweens = new List<LTDescr>();

    static void init()
    {
        if (tweenEmpty == null)
        {
            // The engine was reset, or this is the first tween: tweens left from before have no driver.
            tweens.Clear();
            tweenEmpty = new GameObject("~LeanTween");
            tweenEmpty.AddComponent<LeanTween>();
        }
    }

    void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.active)
            {
                continue;
            }
            if (d.target == null)
            {
                // The object was destroyed.
                d.active = false;
                tweens.Remove(d);
                continue;
            }
            if (d.update(Time.deltaTime))
            {
                d.active = false;
                tweens.Remove(d);
                d.complete();
            }
        }
    }

    static LTDescr add(GameObject go, float time, Vector3 to, Func<Vector3> getter, Action<Vector3> setter, bool single)
    {
        init();
        LTDescr d = new LTDescr();
        d.target = go;
        d.time = time;
        d.to = to;
        d.getter = getter;
        d.setter = setter;
        d.single = single;
        tweens.Add(d);
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        init();
        return add(tweenEmpty, delayTime, Vector3.zero, null, null, false).setOnComplete(callback);
    }

    public static LTDescr delayedCall(float delayTime, Action<object> callback)
    {
        init();
        LTDescr d = add(tweenEmpty, delayTime, Vector3.zero, null, null, false);
        d.setOnCompleteObject(callback);
        return d;
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.x, 0f, 0f), v =>
        {
            Vector3 p = t.localPosition;
            p.x = v.x;
            t.localPosition = p;
        }, true);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.y, 0f, 0f), v =>
        {
            Vector3 p = t.localPosition;
            p.y = v.x;
            t.localPosition = p;
        }, true);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, to, () => t.localPosition, v => t.localPosition = v, false);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, to, () => t.position, v => t.position = v, false);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, to, () => t.localScale, v => t.localScale = v, false);
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return add(gameObject, time, to, () => t.localEulerAngles, v => t.localEulerAngles = v, false);
    }

    // Stops the object's tweens without running their callbacks.
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == gameObject)
            {
                d.active = false;
                tweens.Remove(d);
            }
        }
    }

    public static bool isTweening(GameObject gameObject)
    {
        foreach (LTDescr d in tweens)
        {
            if (d.active && d.target == gameObject)
            {
                return true;
            }
        }
        return false;
    }
}

// Stand-in for LeanTween's LeanTest: the test report that LeanTester prints when the tests time out.
public static class LeanTest
{
    public static bool testsFinished;

    public static string formatB(string str)
    {
        return "<b>" + str + "</b>";
    }

    /// <summary>
    /// LeanTween's overview reports how many tests passed and failed. This stub only says whether
    /// testsFinished is set.
    /// </summary>
    public static void overview()
    {
        Debug.Log(formatB("Tests " + (testsFinished ? "finished" : "not finished")));
    }
}

// Stand-in for LeanTween's LeanAudioStream: the audio stream that LeanAudioOptions refers to.
public class LeanAudioStream
{
}
