/*
 * Task reward popup. updateUI looks up the reward for a task, fills the gold and ticket amounts
 * into the first free slots of three, hides the rest and shows the window. The confirm button,
 * hooked in Awake, hides the window and sends a task-complete request for the task from the last
 * updateUI, so updateUI must run before the button is pressed.
 */
#define debug
using UnityEngine;
using System.Collections.Generic;

public class RewardWindow : MonoBehaviour {

	// 0 = Gold 
	// 1 = Ticket
	private List<UISprite> rewardSprite = new List<UISprite>();
	/// <summary>
	/// The two lists are index-aligned: slot i is rewardSprite[i] with rewardLabel[i].
	/// </summary>
	private List<UILabel> rewardLabel = new List<UILabel>();	
	private UISprite reward1Sprite;
	private UISprite reward2Sprite;
	private UISprite reward3Sprite;
	private UILabel  reward1Label;
	private UILabel  reward2Label;
	private UILabel  reward3Label;
	private UIButton _btnSure;

	private FishStructs.TaskInfo _task;
	void Awake () 
	{
		_btnSure = transform.Find ("BtnSure").GetComponent<UIButton> ();
		reward1Sprite = transform.Find ("Reward1").GetComponent<UISprite> ();
		reward2Sprite = transform.Find ("Reward2").GetComponent<UISprite> ();
		reward3Sprite = transform.Find ("Reward3").GetComponent<UISprite> ();
		reward1Label  = transform.Find ("Reward1/Label").GetComponent<UILabel> ();
		reward2Label  = transform.Find ("Reward2/Label").GetComponent<UILabel> ();
		reward3Label  = transform.Find ("Reward3/Label").GetComponent<UILabel> ();
		rewardSprite.Add (reward1Sprite);
		rewardSprite.Add (reward2Sprite);
		rewardSprite.Add (reward3Sprite);
		rewardLabel.Add (reward1Label);
		rewardLabel.Add (reward2Label);
		rewardLabel.Add (reward3Label);
		
		EventDelegate del = new EventDelegate (_clkSure);
		_btnSure.onClick.Add (del);
	}
	
	public void updateUI (FishStructs.TaskInfo task)
	{
		gameObject.SetActive (true);
		_task = task;
		int index = 0;
		// The reward is looked up with the task id as the reward key.
		RewardData rd  = DataManager.instance.getReward((int)task.task_id);
		int diamond = 0;
		int ticket = rd.ticket;
		int gold = rd.gold;
		if (gold != 0) 
		{
			// The sprite name comes from the language table and is not a literal.
			rewardSprite [index].spriteName = LanguageMgr.getValue (150025);
			rewardLabel [index].text = gold.ToString ();
			rewardSprite [index++].gameObject.SetActive (true);
		}
		if (ticket != 0) 
		{
			rewardSprite [index].spriteName = LanguageMgr.getValue (150026);
			rewardLabel [index].text = ticket.ToString ();
			rewardSprite [index++].gameObject.SetActive (true);
		}
		if (diamond != 0) 
		{
			index++;
		}
		// Hides each slot not filled above. For example, gold only fills slot 0 and hides slots 1
		// and 2.
		for (; index < 3; index++) 
		{
			rewardSprite [index].gameObject.SetActive (false);
		}
	}

	public void showWin(bool bShow)
	{
		gameObject.SetActive (bShow);
	}
	private void _clkSure ()
	{
		showWin (false);

		// Uses the task stored by updateUI; the window is already hidden when the request is sent.
		TaskManager.instance.reqCompleteTaskRequest (_task.task_id);
	}
}
