// Stand-in for DOTween's core (DG.Tweening): tweens and sequences that move their values on the engine's frame
// loop, from the frame after they are made, and run their callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and OutQuad exist in this stub. DOTween has many more eases, such as the In, Out
    /// and InOut forms of Sine, Cubic, Back and Elastic.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    /// <summary>
    /// DOTween also has an Incremental loop type, which this stub lacks.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    /// <summary>
    /// Only Fast exists in this stub. DOTween also has FastBeyond360, WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast,
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.Linear;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;
        // False once the tween has completed or was killed.
        internal bool active = true;

        float mPosition;
        float mApplied = -1f;
        bool mStarted;

        // The length of one loop, without the delay.
        internal abstract float Duration { get; }

        // Reads the start value when the tween first reaches its start.
        internal virtual void Startup()
        {
        }

        // Sets the value for a time within one loop.
        internal abstract void Apply(float time);

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + Duration * Math.Max(1, loops); }
        }

        // Puts the tween at a time since it began, its delay included; a sequence does this for the tweens in it.
        internal void Goto(float position)
        {
            if (position < delay && !mStarted)
            {
                return;
            }
            float p = Mathf.Clamp(position - delay, 0f, FullDuration - delay);
            if (p == mApplied)
            {
                return;
            }
            mApplied = p;
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            float d = Duration;
            if (d <= 0f)
            {
                Apply(d);
                return;
            }
            int loop = (int)(p / d);
            float t = p - loop * d;
            if (loops >= 0 && loop >= Math.Max(1, loops))
            {
                loop = Math.Max(1, loops) - 1;
                t = d;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = d - t;
            }
            Apply(d * Eased(t / d));
        }

        float Eased(float t)
        {
            if (ease == Ease.OutQuad)
            {
                return -t * (t - 2f);
            }
            return t;
        }

        // Advances a tween that plays by itself; true once it has ended.
        internal bool Update(float delta)
        {
            if (!active)
            {
                return true;
            }
            mPosition += delta;
            Goto(mPosition);
            if (onUpdate != null && mPosition >= delay)
            {
                onUpdate();
            }
            if (loops >= 0 && mPosition >= FullDuration)
            {
                active = false;
                if (onComplete != null)
                {
                    onComplete();
                }
                return true;
            }
            return false;
        }

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            active = false;
            if (complete && loops >= 0)
            {
                Goto(FullDuration);
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener()
        {
            ease = Ease.OutQuad;
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float start;
            public Tween tween;
            public bool ended;
        }

        List<Item> mItems = new List<Item>();
        float mDuration;
        float mLastStart;

        internal override float Duration
        {
            get { return mDuration; }
        }

        internal override void Apply(float time)
        {
            foreach (Item item in mItems)
            {
                item.tween.Goto(time - item.start);
                // A tween in a sequence runs its own end callback when the sequence passes its end.
                bool ended = time - item.start >= item.tween.FullDuration;
                if (ended && !item.ended && item.tween.onComplete != null)
                {
                    item.tween.onComplete();
                }
                item.ended = ended;
            }
        }

        internal void Add(float start, Tween tween)
        {
            TweenManager.Remove(tween);
            mItems.Add(new Item { start = start, tween = tween });
            mLastStart = start;
            mDuration = Math.Max(mDuration, start + tween.FullDuration);
        }

        internal void AppendTween(Tween tween)
        {
            Add(mDuration, tween);
        }

        internal void JoinTween(Tween tween)
        {
            Add(mLastStart, tween);
        }

        internal void AddInterval(float interval)
        {
            mLastStart = mDuration;
            mDuration += interval;
        }

        internal void ShiftBy(float interval)
        {
            foreach (Item item in mItems)
            {
                item.start += interval;
            }
            mLastStart += interval;
            mDuration += interval;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        public static Tweener To(DOGetter<Vector2Wrapper> getter, DOSetter<Vector2Wrapper> setter, Vector2 endValue, float duration)
        {
            return TweenManager.To<Vector2>(null, () => getter(), x => setter(x), endValue, duration, TweenManager.Lerp);
        }
    }
}
