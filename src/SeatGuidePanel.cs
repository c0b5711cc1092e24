/*
 * Seat highlight panel. showMask fades in the mask for one seat and a room name label. hideAllMask
 * hides every mask and the name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeatGuidePanel : MonoBehaviour 
{
	public List<GameObject> maskList = new List<GameObject>();
	public GameObject roomName;
	/// <summary>
	/// Seat of the last mask shown, used by hideSelf to hide that same mask.
	/// </summary>
	private int _seatNo;

	public static SeatGuidePanel instance;
	void Awake()
	{
		instance = this;
	}
	private void hideSelf()
	{
		maskList [_seatNo].SetActive (false);
		roomName.SetActive (false);
	}
	public void showMask(int seatNo, string name)
	{
		gameObject.SetActive (true);
		// The panel is still activated for seats above 3, but no mask or name is shown and _seatNo
		// keeps its old value.
		if(seatNo >3)
			return;
		_seatNo = seatNo;
		maskList [seatNo].SetActive (true);
		// Resetting before PlayForward restarts the fade from its first frame each time, even if a
		// previous fade is still running.
		maskList[_seatNo].GetComponent<TweenAlpha>().ResetToBeginning();
		maskList[_seatNo].GetComponent<TweenAlpha>().PlayForward();

		roomName.SetActive (true);
		roomName.GetComponent<UILabel>().text = name;
		roomName.GetComponent<TweenAlpha>().ResetToBeginning();
		roomName.GetComponent<TweenAlpha>().PlayForward();
	}

	public void hideAllMask()
	{
		int count = maskList.Count;
		for (int i = 0; i < count; i++) {
			maskList[i].SetActive(false);
		}
		roomName.SetActive (false);
	}
}
