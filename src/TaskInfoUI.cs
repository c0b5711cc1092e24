/*
 * Shows one task: its name, goal fish with progress, time limit, allowed rooms, rewards and the
 * accept or finish button. Awake finds the three fish slots and the three reward slots and wires
 * the buttons. OnEnable asks TaskManager for task info each time the object is enabled. updateUI
 * rebuilds the view from a TaskInfo plus the TaskData looked up by its id, and keeps both. Update
 * then counts the remaining time down while the status is 1, and the buttons send accept or
 * complete requests for the kept task id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FishPlayerData;
using FishStructs;

public class TaskInfoUI : MonoBehaviour {
	
	private UILabel taskNameLabel = null;
	private UILabel taskDesLabel = null;
	
	private GameObject finishLabel = null;
	private GameObject taskDetail = null;
	
	private UISprite fish1Sprite = null;
	private UISprite fish2Sprite = null;
	private UISprite fish3Sprite = null;
	private List<UISprite> fishSprite = new List<UISprite>();
	
	private UILabel fish1Label = null;
	private UILabel fish2Label = null;
	private UILabel fish3Label = null;
	private List<UILabel> fishLabel = new List<UILabel>();
	
	private UISprite reward1Sprite = null;
	private UISprite reward2Sprite = null;
	private UISprite reward3Sprite = null;
	private List<UISprite> rewardSprite = new List<UISprite>();
	
	private UILabel reward1Label = null;
	private UILabel reward2Label = null;
	private UILabel reward3Label = null;
	private List<UILabel> rewardLabel = new List<UILabel>();
	
	private UILabel taskTimeLabel = null;
	
	private UILabel taskRoomLabel = null;
	
	private UIButton btnAccept = null;
	private UIButton btnFinish = null;
	
	/// <summary>
	/// Kept by updateUI. _clkAccept and _clkFinish read task_id from _taskInfo, so updateUI must
	/// run before either button is clicked.
	/// </summary>
	private TaskInfo _taskInfo = null;
	private TaskData _task = null;
	
	private bool bFinished = false;
	public bool IsFinished
	{
		get
		{
			return bFinished;
		}
		set
		{
			bFinished = true;
		}
	}
	
	private void Awake()
	{
		finishLabel = transform.Find("TaskFinishLabel").gameObject;
		taskDetail = transform.Find("TaskDetail").gameObject;
		taskNameLabel = transform.Find("TaskDetail/TaskNameLabel").GetComponent<UILabel>();
		taskDesLabel = transform.Find("TaskDetail/TaskDesLabel").GetComponent<UILabel>();
		
		fish1Sprite = transform.Find("TaskDetail/TaskCondition/Fish1").GetComponent<UISprite>();
		fish2Sprite = transform.Find("TaskDetail/TaskCondition/Fish2").GetComponent<UISprite>();
		fish3Sprite = transform.Find("TaskDetail/TaskCondition/Fish3").GetComponent<UISprite>();
		
		fish1Label = transform.Find("TaskDetail/TaskCondition/Fish1/Label").GetComponent<UILabel>();
		fish2Label = transform.Find("TaskDetail/TaskCondition/Fish2/Label").GetComponent<UILabel>();
		fish3Label = transform.Find("TaskDetail/TaskCondition/Fish3/Label").GetComponent<UILabel>();
		
		fishSprite.Add(fish1Sprite);
		fishSprite.Add(fish2Sprite);
		fishSprite.Add(fish3Sprite);
		fishLabel.Add(fish1Label);
		fishLabel.Add(fish2Label);
		fishLabel.Add(fish3Label);
		
		reward1Sprite = transform.Find("TaskDetail/Reward/Reward1").GetComponent<UISprite>();
		reward2Sprite = transform.Find("TaskDetail/Reward/Reward2").GetComponent<UISprite>();
		reward3Sprite = transform.Find("TaskDetail/Reward/Reward3").GetComponent<UISprite>();
		
		reward1Label = transform.Find("TaskDetail/Reward/Reward1/Label").GetComponent<UILabel>();
		reward2Label = transform.Find("TaskDetail/Reward/Reward2/Label").GetComponent<UILabel>();
		reward3Label = transform.Find("TaskDetail/Reward/Reward3/Label").GetComponent<UILabel>();
		
		rewardSprite.Add(reward1Sprite);
		rewardSprite.Add(reward2Sprite);
		rewardSprite.Add(reward3Sprite);
		rewardLabel.Add(reward1Label);
		rewardLabel.Add(reward2Label);
		rewardLabel.Add(reward3Label);
		
		taskTimeLabel = transform.Find("TaskDetail/TaskTime/Label").GetComponent<UILabel>();

		taskRoomLabel = transform.Find("TaskDetail/TaskRoomLabel").GetComponent<UILabel>();
		
		btnAccept = transform.Find("TaskDetail/BtnAccept").GetComponent<UIButton>();
		btnFinish = transform.Find("TaskDetail/BtnFinish").GetComponent<UIButton>();
		
		EventDelegate dlgAccept = new EventDelegate(_clkAccept);
		btnAccept.onClick.Add(dlgAccept);
		
		EventDelegate dlgFinish = new EventDelegate(_clkFinish);
		btnFinish.onClick.Add(dlgFinish);
	}
	
	private void OnEnable()
	{
		Singleton<TaskManager>.instance.reqQueryTaskInfoRequest();
	}
	
	/// <summary>
	/// Replaces the detail view with the finished label; updateUI switches back.
	/// </summary>
	public void showFinishLabel()
	{
		finishLabel.SetActive(true);
		taskDetail.SetActive(false);
	}
	
	/// <summary>
	/// Seconds left, loaded from remaining_time in updateUI and reduced each frame by Update.
	/// </summary>
	private float _curTaskTime = 0f;
	
	void Update()
	{
		// Only status 1 counts down; any other status keeps the time frozen.
		if(_taskInfo != null && _taskInfo.status == 1)
		{
			_curTaskTime -= Time.deltaTime;
			// Once below zero the value sticks at 0 and the label keeps its last text.
			if(_curTaskTime < 0f)
			{
				_curTaskTime = 0f;
			}
			else
			{
				taskTimeLabel.text = QwCountdown.TimeCountdown(_curTaskTime);
			}
		}
	}
	
	public void updateUI(TaskInfo taskInfo, int type)
	{
		finishLabel.SetActive(false);
		taskDetail.SetActive(true);
		
			this._taskInfo = taskInfo;
			this._task = Singleton<DataManager>.instance.getTask((int)taskInfo.task_id);
		
		//task name & des
		int curTaskNum = ((int)taskInfo.task_id) % 10;
		// The step number is the task id's last decimal digit. Task 1023 shows (3/N), where N is
		// the daily count for type 1 and the challenge count otherwise.
		if(type==1)
		{
			taskNameLabel.text = _task.name + "(" + curTaskNum + "/" + Singleton<DataManager>.instance.dailyTaskCount + ")";
		}
		else
		{
		taskNameLabel.text = _task.name + "(" + curTaskNum + "/" + Singleton<DataManager>.instance.challengeTaskCount + ")";
		}
		taskDesLabel.text = _task.note;
		
		//task condition
		int fishID;
		int fishCount;
		
		// targetValue holds goals as fishId:count separated by |, and complete_value holds
		// progress in the same order. Goal i uses fish slot i.
		string[] conditions = _task.targetValue.Split('|');
		string[] completes = taskInfo.complete_value.Split('|');
		
		int i=0;
		// When progress is empty, no goals are drawn and all three fish slots are
		// hidden below.
		if (completes.Length > 0) 
		{
			for (i=0; i<conditions.Length; i++)
			{
				// Each goal needs both parts; int.Parse throws on a missing or non-numeric one.
				string[] val = conditions[i].Split(':');
				fishID = int.Parse(val[0]);
				fishCount = int.Parse(val[1]);
				
				FishData fishData = Singleton<DataManager>.instance.getFish(fishID);
				string spriteName = fishData.icon;
				
				fishSprite[i].spriteName = spriteName;
				fishSprite[i].gameObject.SetActive(true);
				fishLabel[i].gameObject.SetActive(true);

				// A progress entry without a count part reads as 0. For example, goal 12:30 with
				// progress 12:7 shows (7/30).
				if(i < completes.Length && completes[i]!=null)
				{
					string[] c = completes[i].Split(':');
					int count = 0;
					if(c.Length>1)
					{
						count = int.Parse(c[1]);
					}
					fishLabel[i].text = "(" + count + "/" + fishCount + ")";
				}
				
			}
		}
		
		// i is where the goal loop stopped, so with two goals only slot 2 is hidden.
		for(int j=i; j<3; j++)
		{
			fishSprite[j].gameObject.SetActive(false);
			fishLabel[j].gameObject.SetActive(false);
		}
		
		_curTaskTime = taskInfo.remaining_time;
		// With targetTime 0 the time label is hidden. Otherwise _updatePromptTime draws it once
		// here, and Update refreshes it while the status is 1.
		if(_task.targetTime != 0)
			_updatePromptTime();
		else
			taskTimeLabel.gameObject.SetActive(false);
		
		string roomStr = string.Empty;
		// Room names are joined with 、. A room id of 0 anywhere hides the label and stops the
		// join.
		if(_task.roomsID.Count==0)
		{
			taskRoomLabel.gameObject.SetActive(false);
		}
		else
		{
			taskRoomLabel.gameObject.SetActive(true);
			for (i=0; i< _task.roomsID.Count; i++)
			{
				int room_id = _task.roomsID[i];
				if(room_id==0)
				{
					taskRoomLabel.gameObject.SetActive(false);
					break;
				}
				string name = Singleton<DataManager>.instance.getRoom(room_id).roomName;
				if(i!=_task.roomsID.Count-1)
				roomStr += name +"、";
				else 
				roomStr += name;
			}
			
			taskRoomLabel.text = LanguageMgr.getValue(130213) + roomStr + LanguageMgr.getValue(130214);
		}
		
		//task reward
		int rewardCount = 0;
		RewardData reward = Singleton<DataManager>.instance.getReward(_task.rewardID);
		int sliver = 0;
		// Gold fills the first slot; the reward's ticket value fills the next free one.
		int exp = reward.ticket;
		int gold = reward.gold;
		// With gold 0 and ticket 5, the ticket takes slot 0 and slots 1 and 2 are hidden.
		if(gold != 0)
		{
			rewardSprite[rewardCount].gameObject.SetActive(true);
			rewardSprite[rewardCount].spriteName = "金币";
			rewardLabel[rewardCount].text = gold.ToString();
			rewardCount++;
		}
		if(exp != 0)
		{
			rewardSprite[rewardCount].gameObject.SetActive(true);
			rewardSprite[rewardCount].spriteName = "奖券";
			rewardLabel[rewardCount].text = exp.ToString();
			rewardCount++;
		}

		if(sliver != 0)
		{
			rewardCount++;
		}
		
		// Hides slots from the reward count on.
		for(int j=rewardCount; j<3; j++)
		{
			rewardSprite[j].gameObject.SetActive(false);
		}
		
		//task button
		if(taskInfo.status == 0)
		{
			// Status 0 and 4 show Accept. Status 1 shows Finish greyed out and status 2 shows it
			// clickable. Status 3 leaves the buttons as they were.
			btnAccept.gameObject.SetActive(true);
			btnFinish.gameObject.SetActive(false);
		}
		else if(taskInfo.status == 1)
		{
			btnAccept.gameObject.SetActive(false);
			btnFinish.gameObject.SetActive(true);
			_disableButton(btnFinish);
		}
		else if(taskInfo.status == 2)
		{
			btnAccept.gameObject.SetActive(false);
			btnFinish.gameObject.SetActive(true);
			_enableButton(btnFinish);
		}
		else if(taskInfo.status == 3)
		{
			
		}
		else if(taskInfo.status == 4)
		{
			// Status 4 replaces the countdown with a localized text.
			taskTimeLabel.text = LanguageMgr.getValue(130053);
			setButtonAvailable();
		}
	}
	
	/// <summary>
	/// Sets the button available.
	/// </summary>
	private void setButtonAvailable()
	{
		btnAccept.gameObject.SetActive(true);
		btnFinish.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 90.7 seconds truncate to 90, giving m = 1, h = 0 and s = 30, so the label reads 00:01:30.
	/// </summary>
	private void _updatePromptTime()
	{
		if((int)_curTaskTime == 0)
		{
			taskTimeLabel.text = "00:00:00";
		}
		else
		{
			int s = (int)_curTaskTime;
			
			int m = s / 60;
			
			int h = m / 60;
			
			m = m % 60;
			
			s = s % 60;
			
			string ss = s <= 9 ? "0" + s : s.ToString();
			
			string sm = m <= 9 ? "0" + m : m.ToString();
			
			string sh = h <= 9 ? "0" + h : h.ToString();
			
			taskTimeLabel.text = sh + ":" + sm + ":" + ss;
		}
	}
	
	private void _clkAccept()
	{
		Singleton<TaskManager>.instance.reqAcceptTaskRequest (_taskInfo.task_id);
	}
	
	/// <summary>
	/// Switches to the finished view right after sending the request, without waiting for a reply.
	/// </summary>
	private void _clkFinish()
	{
		Singleton<TaskManager>.instance.reqCompleteTaskRequest(_taskInfo.task_id);
		showFinishLabel();
	}
	
	
	/// <summary>
	/// Disables button.
	/// </summary>
	/// <param name="btn">Button.</param>
	private void _disableButton(UIButton btn)
	{
		btn.isEnabled = false;
		// Turning off the collider as well stops the button from receiving touches.
		btn.GetComponent<Collider>().enabled = false;
	}
	
	/// <summary>
	/// Enables button.
	/// </summary>
	/// <param name="btn">Button.</param>
	private void _enableButton(UIButton btn)
	{
		btn.isEnabled = true;
		btn.GetComponent<Collider>().enabled = true;
	}
}
