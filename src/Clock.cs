/*
 * Runs a seconds countdown that updates a UI label and a radial fill image, then invokes a
 * completion callback. startInfo stores the targets and restarts the countdown. startCountDown
 * turns the remaining seconds into a real-time deadline. The DoCountdown coroutine refreshes both
 * displays every frame until the rounded remaining time reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SLua;
using UnityEngine.UI;



[CustomLuaClass]
public class Clock : MonoBehaviour {

	/// <summary>
	/// Shared instance returned by GetInstance. Awake does not set it, so a Clock placed in the
	/// scene becomes the instance only once GetInstance finds it.
	/// </summary>
	public static Clock mInst = null;
	
	
	public int totalCountDownTime = 15;
	private int currentCountDownTime;
	
	private float currentNum = -1.0f;
	
	public Text label;
	public Image bg;
	public Action complete;
	
	public bool isCountingDown = false;
	
	private float ctime;
	private float addTime;

	/// <summary>
	/// Looks for an existing Clock first. A new "_Clock" object is created only while the
	/// application is playing, so outside play mode this can return null.
	/// </summary>
	public static Clock GetInstance(){
		if(mInst == null){
			mInst = GameObject.FindObjectOfType(typeof(Clock)) as Clock;
			
			if(mInst == null && Application.isPlaying){
				GameObject go = new GameObject("_Clock");
				mInst = go.AddComponent<Clock>();
			}
		}
		return mInst;
	}
	
	void Awake(){
		isCountingDown = false;
	}

	void Start () {
	}


	public void startInfo(int totalTime,int currentTime,Text txt,Image image, Action complete)
	{
		label = txt;
		bg = image;
        this.complete = complete;
		totalCountDownTime = totalTime;


		// Negative start times are clamped to zero. With zero the coroutine's loop is skipped and
		// complete fires at once.
		this.currentCountDownTime = Mathf.Max(0, currentTime);


		if(label != null)
		{
			label.text = string.Empty+this.currentCountDownTime;
		}

		// Stopping first ends a coroutine left from an earlier call, so only one countdown drives
		// the displays.
		this.stopCountDown();
		this.startCountDown();
	}
	
	void startCountDown()
	{
		isCountingDown = true;
		
		// The deadline uses real time, so the digits keep falling even when Time.timeScale is
		// zero.
		this.ctime = Time.realtimeSinceStartup + currentCountDownTime;
		
		StartCoroutine("DoCountdown");
		
	}
	
	public void stopCountDown()
	{
		isCountingDown = false;
		ctime = 0f;
		StopCoroutine("DoCountdown");
	}



	/// <summary>
	/// The label and the fill are not refreshed here; they change only when a countdown runs again.
	/// </summary>
	public void reset()
	{
		stopCountDown();
		currentCountDownTime = totalCountDownTime;
	}
	
	IEnumerator DoCountdown()
	{
		// addTime starts as the seconds already used, so the fill resumes part way. For example,
		// total 15 and current 10 give addTime 5 and a fill of 1 - 5/15, about 0.67.
		addTime = this.totalCountDownTime - this.currentCountDownTime;
		currentNum = -1.0f;
		while(currentCountDownTime>0)
		{
			if(isCountingDown == false)
			{
				break;
			}

			// The fill advances with scaled frame time while the digits follow the real-time
			// deadline, so the two can drift apart when Time.timeScale is not 1.
			this.addTime +=Time.deltaTime;
            
            

			float surplusTime = ctime -Time.realtimeSinceStartup;
            if (bg != null)
            {
                bg.fillAmount = 1-addTime / this.totalCountDownTime;
            }


			// Rounding to the nearest second ends the loop once less than half a second remains,
			// for example 0.4 rounds to 0.
			currentCountDownTime = Mathf.RoundToInt(surplusTime);
		
			if (label != null)
			{
				label.text = string.Empty + currentCountDownTime;

            }
			
            
			if(currentCountDownTime == 0)
			{
				break;
			}
			
			if(currentCountDownTime == 3)
			{
			}
			else if(currentCountDownTime == 2)
			{
			}
			else if(currentCountDownTime == 1)
			{
				if(currentNum  != currentCountDownTime)
				{
					currentNum  = currentCountDownTime;
				}
			}
			
			yield return null;
		}

		// Reached when the loop ends by itself. stopCountDown halts the coroutine by name, so
		// complete does not run after a stop.
		if(complete !=null)
		{
			complete();
		}
	}
	
	public void countDownDone(){
        reset();

        Hashtable kv = new Hashtable();
        kv["test"] = 1;
        kv["ttt"] = "tt";

	}
	
	void Update () {

	}
}
