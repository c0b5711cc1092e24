using UnityEngine;

public class LockFishMark : MonoBehaviour {

    // Use this for initialization
    void Start()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sets the target mark.修改锁定鱼的标记，数字加上号
	/// </summary>
	/// <param name="target">Target.</param>
	public void SetTargetMark(int target){
		for(int i=transform.childCount,k=0;k<i;k++){
			transform.GetChild(k).gameObject.SetActive(false);
		}

		if(target != 0)
		{
			// Child names use two digits, so target 3 looks for a child named "03". Target 0
			// leaves every mark hidden.
			transform.Find(target.ToString("00")).gameObject.SetActive(true);
		}
	}
}
