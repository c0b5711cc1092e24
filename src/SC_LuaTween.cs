/*
 * Exposes tweening helpers to Lua, each starting a DOTween or iTween animation on a GameObject.
 * Most DOTween wrappers build a Tweener and pass it through setTweener. That helper applies the
 * ease and, if a Lua function was given, arranges for it to run with the extra arguments when the
 * tween completes. The Tweener is then returned to the caller. The iTween wrappers turn a Lua
 * table into the Hashtable iTween expects, and use GetPaths to build any path.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using GardeVio;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Core;

using SLua;
using LuaInterface;

[CustomLuaClass]
public static class SC_LuaTween
{


    /// <summary>
    /// Sets the ease first, then adds a completion callback only when luafuc is non-null. The
    /// lambda captures luafuc and args, so the cast to LuaFunction happens only when the tween
    /// finishes, and args becomes the argument list of that call.
    /// </summary>
    static Tweener setTweener(GameObject go, Tweener t, EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        t.SetEase(easeType);
        if (luafuc != null)
        {
            t.OnComplete(() =>
            {
                LuaInterface.LuaFunction lf = (LuaInterface.LuaFunction)luafuc;
                lf.Call(args);
            });
        }
        return t;
    }




    /// <summary>
    /// A null object returns 0 without reaching SC_Tween; otherwise the count comes from
    /// SC_Tween.DOKill on the object's transform.
    /// </summary>
    public static int DOKill(GameObject go)
    {
        if (go == null) return 0;
        return SC_Tween.DOKill(go.transform, false);
    }


    public static Tweener DOLocalMove(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t  = go.transform.DOLocalMove(endValue, duration, false);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }

    public static Tweener DOMove(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = go.transform.DOMove(endValue, duration, false);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }


    public static Tweener DOScale(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = SC_Tween.DOScale(go.transform, endValue, duration);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }


    public static Tweener DOSizeDeltaX(GameObject go, Vector2 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        RectTransform rt = go.GetComponent<RectTransform>();
        // The getter and setter lambdas capture rt, so for the whole duration the tween reads and
        // writes this RectTransform's sizeDelta. GetComponent returns null when go has no
        // RectTransform.
        Tweener t =  DOTween.To(() => (Vector2Wrapper)rt.sizeDelta, x => rt.sizeDelta = x, endValue, duration);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }


    public static Tweener DOSizeDeltaY(GameObject go, Vector2 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        
        RectTransform rt = go.GetComponent<RectTransform>();
        Tweener t = DOTween.To(() => (Vector2Wrapper)rt.sizeDelta, y => rt.sizeDelta = y, endValue, duration);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }

    public static Tweener DOLocalRotate(GameObject go, Vector3 endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        Tweener t = go.transform.DOLocalRotate(endValue, duration, RotateMode.Fast);
        t = setTweener(go, t, easeType, luafuc, args);
        return t;
    }

    /// <summary>
    /// Sets no ease or completion callback, and returns the shake tween from the transform as it
    /// is.
    /// </summary>
    public static Tweener DOShakeAnchorPos(GameObject go, float duration, float strength = 1, int  vibrato = 10, float  randomness = 90,  bool  snapping = false, bool  fadeOut = true)
    {
        Tweener t = go.transform.DOShakePosition(duration, strength, vibrato, randomness, snapping, fadeOut);
        return t;
    }

    public static Tweener DOFade(GameObject go, float endValue, float duration, bool snapping = false, GardeVio.EaseType easeType = GardeVio.EaseType.Linear, object luafuc = null, params object[] args)
    {
        // The alpha tween targets a CanvasGroup, so go needs that component for the fade to have
        // something to act on.
        CanvasGroup cg = go.GetComponent<CanvasGroup>();
        Tweener t = SC_Tween.DOFade(cg, endValue, duration);
        t = setTweener(go, t, easeType, luafuc, args);

        return t;
    }


    public static void IDoLoaclMove(GameObject go, LuaTable table)
    {
        // iTween.Defaults is shared static state, so isLocal is switched on just for this MoveTo
        // call and reset afterwards; otherwise later iTween calls would also run in local space.
        iTween.Defaults.isLocal = true;
        Hashtable args = new Hashtable(); 

        if (table != null)
        {
            // Keys are matched by their string form. An "easetype" value arrives as a number and
            // is converted to iTween.EaseType, so 3 becomes the enum member with value 3. A "path"
            // table becomes a Vector3 array, and every other entry is copied unchanged.
            foreach (LuaTable.TablePair res in table)
            {
                if (res.key.ToString() == "easetype")
                {
                    args[res.key.ToString()] = (iTween.EaseType)System.Convert.ToInt32(res.value);
                }
                else if (res.key.ToString() == "path")
                {
                    args[res.key.ToString()] = GetPaths(res.value as LuaTable);
                }
                else
                {
                    args[res.key.ToString()] = res.value;
                }
            }
        }
        // With a null table the Hashtable stays empty, and MoveTo gets no options from the caller.
        iTween.MoveTo(go, args);
        iTween.Defaults.isLocal = false;
    }

    public static void IDoLocalScale(GameObject go, LuaTable table)
    {
        // Uses the same local-default bracketing and table conversion as IDoLoaclMove, but ends in
        // ScaleTo.
        iTween.Defaults.isLocal = true;
        Hashtable args = new Hashtable();

        if (table != null)
        {
            foreach (LuaTable.TablePair res in table)
            {
                if (res.key.ToString() == "easetype")
                {
                    args[res.key.ToString()] = (iTween.EaseType)System.Convert.ToInt32(res.value);
                }
                else if (res.key.ToString() == "path")
                {
                    args[res.key.ToString()] = GetPaths(res.value as LuaTable);
                }
                else
                {
                    args[res.key.ToString()] = res.value;
                }
            }
        }
        iTween.ScaleTo(go, args);
        iTween.Defaults.isLocal = false;
    }

    /// <summary>
    /// Returns null for a null table. Otherwise it sizes the array from table.Length and fills it
    /// in iteration order, casting each value to Vector3.
    /// </summary>
    public static Vector3[] GetPaths(LuaTable table)
     {
         if (table == null)
             return null;

         Vector3[] paths = new Vector3[table.Length];
         int i = 0;
         foreach (LuaTable.TablePair res in table)
         {
             paths[i] = (Vector3)res.value;
             i += 1;
         }
         return paths;
    }
}
