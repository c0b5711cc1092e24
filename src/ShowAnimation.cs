/*
 * Slides a panel into position v after a 0.3 s pause, or below the bottom screen edge on hide, and
 * deactivates it 0.8 s after a hide starts.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ShowAnimation : MonoBehaviour
{
    public Vector3 v = Vector3.zero;

    public void Show(bool visible)
    {
        if (visible)
        {
            // Stopping a pending hide keeps a quick reopen from being switched off by the earlier
            // hide.
            StopCoroutine("hidePanel");
            gameObject.SetActive(true);
            Sequence seq = DOTween.Sequence();
            seq.Append(gameObject.transform.DOLocalMove(v, 0.2f));
            seq.PrependInterval(0.3f);            
        }
        else
        {
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.3f);
            seq.Append(gameObject.transform.DOLocalMove(Global.TweenOutScreenEdge(ScreenEdge.Bottom, 0, UIWidget.Pivot.Center) - new Vector3(0,15,0), 0.2f));
            // Unity can't start a coroutine on an inactive object, so an already hidden panel only
            // gets the tween.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("hidePanel");
            }
        }
    }

    private IEnumerator hidePanel()
    {
        yield return new WaitForSeconds(0.8f);
        gameObject.SetActive(false);
    }
}
