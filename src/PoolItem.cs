/*
 * Tags a pooled object with its pool's name, and can deactivate it and hand it back to PoolManager
 * after a delay through Invoke.
 */
using UnityEngine;

public class PoolItem : MonoBehaviour {

    public string poolName { get; set; }
    public void initDelayHide(float hideDelay)
    {
        CancelInvoke();
        
        if (hideDelay > 0f)
        {
            this.Invoke("OnRecycle", hideDelay);
        }
    }

    void OnRecycle()
    {
        CancelInvoke();
        this.gameObject.SetActive(false);
        PoolManager.instance.addGameObject(this);
    }
}
