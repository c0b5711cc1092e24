// Stand-in for DOTween's DG.Tweening.Core and DG.Tweening.Core.Surrogates: the getter and setter delegates, the
// value tweener, the Vector2 surrogate of the old builds, and the component that drives the tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    internal sealed class TweenerCore<T> : Tweener
    {
        DOGetter<T> mGetter;
        DOSetter<T> mSetter;
        Func<T, T, float, T> mLerp;
        T mStart;
        T mEnd;
        float mDuration;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = endValue;
            mDuration = duration;
            mLerp = lerp;
        }

        internal override float Duration
        {
            get { return mDuration; }
        }

        internal override void Startup()
        {
            if (!TargetDestroyed())
            {
                mStart = mGetter();
            }
        }

        internal override void Apply(float time)
        {
            if (!TargetDestroyed())
            {
                mSetter(mLerp(mStart, mEnd, mDuration > 0f ? time / mDuration : 1f));
            }
        }

        bool TargetDestroyed()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return target != null && obj == null;
        }
    }

    // Holds the tweens that play by themselves and advances them from a component's Update.
    internal class TweenManager : MonoBehaviour
    {
        static List<Tween> tweens = new List<Tween>();
        static TweenManager instance;

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                // The engine was reset, or this is the first tween: tweens left from before have no driver.
                tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<TweenManager>();
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static Tweener To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            TweenerCore<T> t = new TweenerCore<T>(getter, setter, endValue, duration, lerp);
            t.target = target;
            Add(t);
            return t;
        }

        // Kills the tweens playing on the target; returns how many.
        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.target == target)
                {
                    t.Kill(complete);
                    ++n;
                }
            }
            return n;
        }

        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>
        /// This stub advances every tween here in Update, on scaled time or, when
        /// isIndependentUpdate is set, unscaled time. DOTween's own component also drives tweens
        /// set to run in LateUpdate or FixedUpdate, and this stub has no setting for those.
        /// </summary>
        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                UnityEngine.Object obj = t.target as UnityEngine.Object;
                if (t.target != null && obj == null)
                {
                    // The target was destroyed.
                    t.active = false;
                }
                if (t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }
}

namespace DG.Tweening.Core.Surrogates
{
    public struct Vector2Wrapper
    {
        public Vector2 value;

        public Vector2Wrapper(Vector2 value)
        {
            this.value = value;
        }

        public static implicit operator Vector2(Vector2Wrapper v)
        {
            return v.value;
        }

        public static implicit operator Vector2Wrapper(Vector2 v)
        {
            return new Vector2Wrapper(v);
        }
    }
}
