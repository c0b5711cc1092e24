/*
 * Tweens this object to scaleRatio on x and y, or back to normal size, over 0.19 seconds.
 */
using UnityEngine;

public class ScaleChange : MonoBehaviour
{
    public float scaleRatio = 1.2f;
    public void ChangeScale(bool value)
    {
        if(value)
            TweenScale.Begin(gameObject, 0.19f, new Vector3(scaleRatio, scaleRatio, 1.0f));
        else
            TweenScale.Begin(gameObject, 0.19f, Vector3.one);
    }
}
