/*
 * After activeTime seconds (3 by default), switches on the child named "contain" and destroys this
 * object one second later.
 */
using UnityEngine;
using DG.Tweening;

public class ActiveGameObject : MonoBehaviour
{
    public float activeTime = 3f;

    void Start()
    {
        CancelInvoke("Active");
        Invoke("Active", activeTime);
    }

    void Active()
    {
        var go = transform.FindChild("contain").gameObject;
        go.SetActive(true);
        GameObject.Destroy(gameObject, 1);
    }
}
