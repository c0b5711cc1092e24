/*
 * Destroys its own GameObject delay seconds after destory is called.
 */
using UnityEngine;
 public class remove :  MonoBehaviour
{
    public remove instance;
    public float delay = 0.1f;
   
    void Awake()
    {
        instance = this;
    }

    public void destory() 
    {
        Debug.Log("删除");
        Destroy(this.gameObject, delay);
    }

}
