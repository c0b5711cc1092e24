/*
 * Each method calls the DOTween extension of the same name on its target and returns its result,
 * so a script can keep the Tweener to chain or stop it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// DOTween's shortcuts as plain static calls, the form the scripts can reach.
/// </summary>
public static class SC_Tween
{
    public static Tweener DOFade(CanvasGroup target, float endValue, float duration)
    {
        return target.DOFade(endValue, duration);
    }

    public static int DOKill(Transform target, bool complete)
    {
        // Returns the number of tweens killed; with complete true they are finished before being
        // killed.
        return target.DOKill(complete);
    }

    /// <summary>
    /// Only this move has snapping optional; DOLocalMoveY must be given it.
    /// </summary>
    public static Tweener DOLocalMoveX(Transform target, float endValue, float duration, bool snapping = false)
    {
        return target.DOLocalMoveX(endValue, duration, snapping);
    }

    public static Tweener DOLocalMoveY(Transform target, float endValue, float duration, bool snapping)
    {
        return target.DOLocalMoveY(endValue, duration, snapping);
    }

    public static Tweener DOScale(Transform target, Vector3 endValue, float duration)
    {
        return target.DOScale(endValue, duration);
    }
}
