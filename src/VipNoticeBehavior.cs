/*
 * Shows the object, then hides it after the given seconds; repeat calls restart the timer.
 */
using UnityEngine;

public class VipNoticeBehavior : MonoBehaviour {
	public void init(float seconds)
	{
		this.gameObject.SetActive (true);
		this.CancelInvoke ("hide");
		Invoke ("hide", seconds);
	}
	//hide
	public void hide()
	{
		this.gameObject.SetActive (false);
	}
}
