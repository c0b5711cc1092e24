/*
 * Seat-based hint display. show turns on the panel and exactly one hint object for the given seat;
 * seats above 3 show the panel with no hint. Disabling the panel turns all hints off again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerGuide : MonoBehaviour {

	public List<GameObject> noticeList = new List<GameObject>();

	private int _seatNo;
	public static PowerGuide instance;
	void Awake()
	{
		instance = this;
	}

	public void show(int seatNo)
	{

		gameObject.SetActive(true);
		for (int i = 0; i < noticeList.Count; i++) 
		{
			noticeList[i].SetActive(false);
		}
		// Every hint has been cleared first, so seats above 3 leave all hints hidden.
		if(seatNo >3)
			return;
		noticeList[seatNo].SetActive(true);
	}
	void OnDisable()
	{
		for (int i = 0; i < noticeList.Count; i++) {
			noticeList[i].SetActive(false);
		}
	}
}
