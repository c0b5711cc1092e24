/*
 * Shows one event task row. UpdateCell finds the task's config by id, then fills in the note, a
 * progress bar and the reward amount and icon, enabling the claim button only when progress
 * reaches the target. Clicking the button asks ActivityManager to complete the task and records
 * this row as the selected cell. Clicking the row itself enters another area and switches the hall
 * window.
 */
using UnityEngine;
using FishStructs;

public class EventTaskCell : MonoBehaviour {
	private UILabel _eventTaskContent;
	private UISprite _rewardSprite;
	private UISlider _slider;
	private UIButton _btnAccept;
	private UILabel _sliderValueLabel;
	private UILabel _rewardValueLabel;

	private TaskInfo _taskInfo;

	void Awake (){
		_eventTaskContent = transform.Find("EventTaskContentLabel").GetComponent<UILabel>();
		_rewardSprite = transform.Find("RewardSprite").GetComponent<UISprite>();
		_slider = transform.Find("Slider").GetComponent<UISlider>();
		_btnAccept = transform.Find("BtnAccept").GetComponent<UIButton>();
		_sliderValueLabel = transform.Find("Slider/ValueLabel").GetComponent<UILabel>();
		_rewardValueLabel = transform.Find("RewardValueLabel").GetComponent<UILabel>();

		UIEventListener.Get(_btnAccept.gameObject).onClick = delegate (GameObject go){
			clkReceive();
		};

		UIEventListener.Get(this.gameObject).onClick = delegate (GameObject go){
			clkBackGround();
		};
	}

	/// <summary>
	/// Sends the completion request, then stores this row's GameObject in
	/// ActivityManager.selectedTaskCell.
	/// </summary>
	void clkReceive(){
		Singleton<ActivityManager>.instance.CompleteEventTaskReq(_taskInfo.task_id);
		Singleton<ActivityManager>.instance.selectedTaskCell = this.gameObject;
	}

	/// <summary>
	/// Disabling the collider is what stops clicks; UpdateColor only changes the button's look.
	/// </summary>
	void buttonEnabled(bool isEnable){
		_btnAccept.GetComponent<Collider>().enabled = isEnable;
		_btnAccept.UpdateColor(isEnable);
	}

	/// <summary>
	/// A task id that is not in the activity task list leaves every widget unchanged.
	/// </summary>
	public void UpdateCell(TaskInfo taskInfo){
		_taskInfo = taskInfo;
		int listLen = Singleton<DataManager>.instance.getActivityTaskList().Count;
		for(int i = 0; i < listLen; i++){
			TaskData taskData = Singleton<DataManager>.instance.getActivityTaskList()[i];
			if(taskData.taskID == _taskInfo.task_id){
				// Both values are "prefix:number" strings, and only the part after the first colon
				// is used. int.Parse throws if that part is missing or is not a number. Example:
				// progress "k:3" against target "k:10" shows 3/10, sets the slider to 0.3 and
				// disables the button.
				string[] maxValue = taskData.targetValue.Split(':');
				int maxProValue= int.Parse(maxValue[1]);
				string[] temp = _taskInfo.complete_value.Split(':');
				int proNum = int.Parse(temp[1]);

				_eventTaskContent.text = taskData.note;
				_sliderValueLabel.text = temp[1] + "/" + maxValue[1];
				_slider.value = (float)proNum/(float)maxProValue;
				RewardData reward = Singleton<DataManager>.instance.getReward(taskData.rewardID);
				// Only one reward is shown, chosen in the order gold, then ticket, then diamond.
				// The sprite name comes from the same language keys that DataActivity.getReward
				// uses as labels.
				if(reward.gold > 0){
					_rewardValueLabel.text = reward.gold.ToString();
					_rewardSprite.spriteName = LanguageMgr.getValue(150025);
				}
				else if(reward.ticket > 0){
					_rewardValueLabel.text = reward.ticket.ToString();
					_rewardSprite.spriteName = LanguageMgr.getValue(150026);
				}
                else if(reward.diamond > 0)
                {
                    _rewardValueLabel.text = reward.diamond.ToString();
                    _rewardSprite.spriteName = LanguageMgr.getValue(150109);
                }

				if(proNum >= maxProValue){
					buttonEnabled(true);
				}
				else{
					buttonEnabled(false);
				}
				break;
			}
		}
	}

	public string GetRewardSpriteName(){
		return _rewardSprite.spriteName;
	}

	void clkBackGround(){
		Singleton<RoomManager>.instance.enterArea(4, 2);
		HallController.Instance.ChangeWindow(HallSunWin.Challenge);
	}
}
