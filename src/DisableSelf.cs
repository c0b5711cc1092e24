/*
 * Hides its own object when clicked and puts the hall back into the Hall state.
 */
using UnityEngine;

public class DisableSelf : MonoBehaviour {

	void OnClick()
	{
		gameObject.SetActive (false);
		HallController.Instance.NowWin = HallSunWin.Hall;
	}
}
