/*
 * Toggles a shared add-bullet warning and a per-seat low-bullet warning together.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletLackWarning : MonoBehaviour {
	public static BulletLackWarning instance;
	public List<GameObject> lackOfBulletWarnList = new List<GameObject>();
	public GameObject addBulletWarning;
	bool isVisible = false;

	void Awake () {
		instance = this;
	}

   public void showWarning(int seat,bool bShow)
	{
        // One flag covers every seat, so a repeated state for any seat is ignored.
        if (isVisible == bShow) return;
        addBulletWarning.SetActive(bShow);
        lackOfBulletWarnList[seat].SetActive(bShow);
        isVisible = bShow;
	}
}
