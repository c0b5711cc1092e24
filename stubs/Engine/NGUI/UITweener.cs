// Stand-in for NGUI's UITweener: a tween component that, while enabled, moves its value from 'from' to 'to'
// over its duration on the frame loop, then switches itself off and runs its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mDelayLeft;
    float mFactor;

    void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f)
            {
                return;
            }
            delta = -mDelayLeft;
        }
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
        OnUpdate(mFactor);
        if (mFactor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);

    public void PlayForward()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        OnUpdate(0f);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    // Restarts the tween on the object (adding it when missing) to play once over the duration.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }

    // A tween of no duration lands on its end value at once, without running onFinished.
    protected void Finish()
    {
        mFactor = 1f;
        OnUpdate(1f);
        enabled = false;
    }

    internal static float Lerp(float from, float to, float factor)
    {
        return from + (to - from) * factor;
    }

    internal static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
    {
        return from + (to - from) * factor;
    }
}
