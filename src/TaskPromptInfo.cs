/*
 * One task row in the in-game task prompt. It shows a timer, up to three fish targets with
 * progress counts, accept and finish buttons, and a reward label. updateUI takes a server
 * TaskInfo, looks up its TaskData, fills the target rows and picks which controls show for the
 * task's status. Update counts the remaining time down only while the task is ACCEPTED. Accepting
 * and finishing send requests through TaskManager. Finishing also notifies the parent by
 * SendMessage, shows the gold reward with a tween and plays a gold effect between the finish
 * button and the player's seat.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskPromptInfo : MonoBehaviour
{

    //倒计时
    private UILabel _timeLabel;
	
    //fish little icon
    private UISprite _fish1Sprite;
    private UISprite _fish2Sprite;
    private UISprite _fish3Sprite;

    //fish little label "count
    private UILabel _fish1Label;
    private UILabel _fish2Label;
    private UILabel _fish3Label;

    //button
    private UIButton _btnAccept;
    private UIButton _btnFinish;
	
    //奖励的文本
    private UILabel _rewardLabel;
	
    //倒计
    public float taskRemaindTime;
	

    //除去西面的ui，需要隐藏的ui
    List<GameObject> goList = new List<GameObject>();
	
	
    //两个fishList
    List<UISprite> fishSpriteList = new List<UISprite>();
    List<UILabel> fishLabelList = new List<UILabel>();
	
    private TaskData _task;
	
    private FishStructs.TaskInfo _taskInfo;
	
    void Awake()
    {
        _timeLabel = transform.Find("TimeLabel").GetComponent<UILabel>();
		
        _fish1Sprite = transform.Find("Fish1").GetComponent<UISprite>();
        _fish2Sprite = transform.Find("Fish2").GetComponent<UISprite>();
        _fish3Sprite = transform.Find("Fish3").GetComponent<UISprite>();
        // Adding Fish1, Fish2 and Fish3 in this order fixes which row each target index uses.
        fishSpriteList.Add(_fish1Sprite);
        fishSpriteList.Add(_fish2Sprite);
        fishSpriteList.Add(_fish3Sprite);
		
        _fish1Label = transform.Find("Fish1/Label").GetComponent<UILabel>();
        _fish2Label = transform.Find("Fish2/Label").GetComponent<UILabel>();
        _fish3Label = transform.Find("Fish3/Label").GetComponent<UILabel>();
        fishLabelList.Add(_fish1Label);
        fishLabelList.Add(_fish2Label);
        fishLabelList.Add(_fish3Label);

		
        _btnAccept = transform.Find("BtnAccept").GetComponent<UIButton>();
        _btnFinish = transform.Find("BtnFinish").GetComponent<UIButton>();
		
        _rewardLabel = transform.Find("RewardLabel").GetComponent<UILabel>();
		
		
        EventDelegate acceptEvent = new EventDelegate(_clkAccept);
        EventDelegate finishEvent = new EventDelegate(_clkFinish);
		
        // The EventDelegates are added to each button's onClick list.
        _btnAccept.onClick.Add(acceptEvent);
        _btnFinish.onClick.Add(finishEvent);
		
		
    }
	
    void Update()
    {
        // Nothing runs until updateUI has supplied a task.
        if (_taskInfo != null)
        {
            if (_taskInfo.status == (uint)FishStructs.TaskState.ACCEPTED)
            {
                taskRemaindTime -= Time.deltaTime;
                if (taskRemaindTime < 0)
                {
                    // Once clamped at zero the label is no longer written, so it keeps the last
                    // value shown.
                    taskRemaindTime = 0;
                }
                else
                {
                    _timeLabel.text = QwCountdown.TimeCountdown(taskRemaindTime);
                }


            }
        }


    }
    public void updateUI(FishStructs.TaskInfo taskInfo)
    {
        _taskInfo = taskInfo;
        // The task id must resolve in DataManager, since targetTime and targetValue are read from
        // the result.
        _task = Singleton<DataManager>.instance.getTask((int)taskInfo.task_id);
        taskRemaindTime = (float)taskInfo.remaining_time;

        // A targetTime of 0 hides the timer; otherwise it starts from the server's remaining time.
        if (_task.targetTime != 0)
        {
            _timeLabel.text = QwCountdown.TimeCountdown(taskRemaindTime);
		
        }else
        {
            _timeLabel.gameObject.SetActive(false);
        }


        // Example: targetValue "101:5|102:3" with complete_value "101:2|102:3" gives two rows,
        // showing fish 101's icon with "(2/5)" and fish 102's with "(3/3)". The count is read from
        // field 1 of each complete_value entry.
        string[] taskValueSplit = _task.targetValue.Split('|');
        string[] taskCompVal = taskInfo.complete_value.Split('|');

        int i = 0;
        // Each target needs an entry at the same index in complete_value, each entry needs an
        // "id:count" form, and at most three targets fit the lists.
        for (; i < taskValueSplit.Length; i++)
        {
            fishSpriteList[i].gameObject.SetActive(true);
            fishLabelList[i].gameObject.SetActive(true);

            string[] taskSplited = taskValueSplit[i].Split(':');
            int fishId = int.Parse(taskSplited[0]);
            int finalCount = int.Parse(taskSplited[1]);
			
            FishData fd = Singleton<DataManager>.instance.getFish(fishId);
            fishSpriteList[i].spriteName = fd.icon;
			
			
            string[] curCountSplited = taskCompVal[i].Split(':');
            int currentCount = int.Parse(curCountSplited[1]);
            fishLabelList[i].text = "(" + currentCount + "/" + finalCount + ")";
        }

        //hide
        for (int j = i; j < 3; j++)
        {
            fishSpriteList[j].gameObject.SetActive(false);
            fishLabelList[j].gameObject.SetActive(false);
        }
		
        //UI状态
        if (taskInfo.status == (uint)FishStructs.TaskState.UNACCEPTED)
        {
            _timeLabel.gameObject.SetActive(false);
            _btnAccept.gameObject.SetActive(true);
            _btnFinish.gameObject.SetActive(false);
        }
        else if (taskInfo.status == (uint)FishStructs.TaskState.ACCEPTED)
        {
            _timeLabel.gameObject.SetActive(true);
            _btnAccept.gameObject.SetActive(false);
            _btnFinish.gameObject.SetActive(false);
        }
        else if (taskInfo.status == (uint)FishStructs.TaskState.COMPLETE)
        {
            _timeLabel.gameObject.SetActive(false);
            _btnAccept.gameObject.SetActive(false);
            _btnFinish.gameObject.SetActive(true);
            _enableButton(_btnFinish);
        }else if(taskInfo.status == (uint)FishStructs.TaskState.EXPIRED)
        {
            // EXPIRED replaces the timer text with 130053 and offers Accept again; timer
            // visibility is left as set above.
            _timeLabel.text = LanguageMgr.getValue(130053);
            setButtonAvailable();
        }
    }

    private void setButtonAvailable()//当过期的时候设置按钮可用。
    {
        _btnAccept.gameObject.SetActive(true);
        _btnFinish.gameObject.SetActive(false);


    }
	

    private void _showTaskInfo(bool bShow)
    {
        foreach (var item in goList)
        {
            item.SetActive(bShow);
        }
    }
	
    private void _clkAccept()
    {
        // Accept is hidden before the request is sent, so it can't be clicked again until updateUI
        // shows it.
        _btnAccept.gameObject.SetActive(false);
        Singleton<TaskManager>.instance.reqAcceptTaskRequest(_taskInfo.task_id);
    }
	
    private void _clkFinish()
    {
        // The parent panel is told before this row's task info is hidden, so it can react to the claim.
        transform.parent.SendMessage("clkFinishTask", _taskInfo);
        // Both isEnabled and the collider are turned off, so the button looks disabled and takes
        // no clicks.
        _disableButton(_btnFinish);
        _showTaskInfo(false);
        // The reward is looked up by the task id.
        RewardData rd = Singleton<DataManager>.instance.getReward((int)_taskInfo.task_id);
        int gold = rd.gold;
        showRewardLabel(gold);

        // The seat comes from SceneManager's mySeat, and the finish button transform is passed to
        // the effect first.
        Transform src = GameWindow.Instance.GetPlayerSeat((uint)Singleton<SceneManager>.instance.mySeat).transform;
        Transform dst = _btnFinish.transform;
        GoldEffect.instance.playGoldEffect(dst, src);

        // The completion request goes out last, after the local reward feedback has started.
        Singleton<TaskManager>.instance.reqCompleteTaskRequest(_taskInfo.task_id);
    }
	
    private void showRewardLabel(int gold)
    {
        _rewardLabel.text = "+" + gold;
		
        _rewardLabel.gameObject.SetActive(true);
        _rewardLabel.gameObject.GetComponent<TweenPosition>().PlayForward();

    }
    public void hideRewardLabel()
    {
        // Resetting the tween makes the next showRewardLabel play from the start position.
        _rewardLabel.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        _rewardLabel.gameObject.SetActive(false);		
    }
	
	
    private void hideSelf()
    {
        gameObject.SetActive(false);
    }
	
    private void _disableButton(UIButton btn)
    {
        btn.isEnabled = false;
        btn.GetComponent<Collider>().enabled = false;
    }
	
    private void _enableButton(UIButton btn)
    {
        btn.isEnabled = true;
        btn.GetComponent<Collider>().enabled = true;
    }
}
