using UnityEngine;

public class DripDestory : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
	}

    /// <summary>
    /// Hands the object back to ResourceManager rather than destroying it, so it can be reused.
    /// </summary>
    public void OnEnd()
    {
        ResourceManager.recycle(gameObject, 0);
    }
}
