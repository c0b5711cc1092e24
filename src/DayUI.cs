/*
 * Drives one day cell of the daily gift strip. Awake caches the frame, reward and lock sprites,
 * and setState resets the cell before marking it as claimed (lock shown), claimable (scale tween
 * running) or waiting (frame at half alpha).
 */
using UnityEngine;
using FishStructs;

public class DayUI : MonoBehaviour {
	private UISprite _frame;
	private UISprite _rewardSprite;
	private UISprite _statusSprite;
	void Awake ()
	{
		_frame = transform.GetComponent<UISprite>();
		_rewardSprite = transform.Find("rewardSprite").GetComponent<UISprite>();
		_statusSprite = transform.Find("lockSprite").GetComponent<UISprite>();
	}
	private void init()
	{
		_frame.color = new Color(1,1,1,1);
		_rewardSprite.color = new Color(1,1,1,1);
		_statusSprite.gameObject.SetActive(false);
		transform.GetComponent<TweenScale>().enabled = false;
	}
	public void setRewardSprite(string spriteName)
	{
		_rewardSprite.spriteName = spriteName;
	}
	public void setState(int state)
	{
		// Resetting first lets the same cell be reused for any state without a leftover lock,
		// tween or faded frame.
		init();
		//已领取
		if(state == 0)
		{
			_statusSprite.gameObject.SetActive(true);
			transform.GetComponent<TweenScale>().enabled = false;
		}
		//可领取
		else if(state == 1)
		{
			transform.GetComponent<TweenScale>().enabled = true;
		}
		//等待领取
		else
		{
			_frame.color = new Color(1,1,1,0.5f);
		}
	}
	
}
