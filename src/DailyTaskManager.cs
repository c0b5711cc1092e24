/*
 * Network side of daily tasks. init registers one handler per message id. requestTaskList's reply
 * feeds DailyTaskPanel.updateTaskUI. requestLivenessGift's reply raises OnGetTaskReward for
 * ActiveReward and opens the reward popup. requestTaskStatus's reply can only turn the notify
 * badge on. The first two requests show a wait window that their handlers hide.
 */
using UnityEngine;

public class DailyTaskManager : Singleton<DailyTaskManager>
{
	public delegate void TaskRewardDelegate();

	/// <summary>
	/// Raised only after a successful liveness gift reply; ActiveReward subscribes to mark the
	/// claimed icon.
	/// </summary>
	public event TaskRewardDelegate OnGetTaskReward;

    protected override void init()
    {
        MessageManager.register(110345, _recTaskList);
        MessageManager.register(110346, _recLivenessGift);
        MessageManager.register(110062, _recTaskStatusChange);
    }
    //请求活跃度
    public void requestTaskList()
    {
        WaitWindow.instance.showWaitWindow(10,null);
        FishStructs.QueryLivenessTaskInfoRequest request = new FishStructs.QueryLivenessTaskInfoRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request,SEVER_TYPE.GAME_SERVER);
    }


    private void _recTaskList(int id,byte[] buff)
    {
        // Hides the wait window opened by requestTaskList before the panel is rebuilt from the
        // reply.
        WaitWindow.instance.hide();
        FishStructs.QueryLivenessTaskInfoRespone msg = new FishStructs.QueryLivenessTaskInfoRespone(buff);

        DailyTaskPanel.instance.updateTaskUI(msg.task_list);
    }

    //请求领取活跃度
    public void requestLivenessGift(int taskId)
    {
        WaitWindow.instance.showWaitWindow(10, null);
        FishStructs.GetLivenessGiftRequest request = new FishStructs.GetLivenessGiftRequest();
        request.uin = Global.userInfo.uin;
        request.task_id = (uint)taskId;

        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recLivenessGift(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.GetLivenessGiftRespone msg = new FishStructs.GetLivenessGiftRespone(buff);
        // A result of 1 counts as success; any other value shows only the failure message.
        if(1==(int)msg.result)
        {
			// Raised before the reward lookup, so the icon is marked claimed even if no reward
			// data is found.
			OnGetTaskReward();
            RewardData reward = Singleton<DataManager>.instance.getReward((int)msg.reward_id);
            if (null == reward)
            {
                Debug.LogError("没有获取到奖励信息, Reward ID:" + msg.reward_id);
                return;
            }
            DailyTaskPanel.instance.showRewardAcceptWin(reward.gold.ToString());
			//显示领奖光效
			GoldEffect.instance.playGiftEffect();
        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150065), NotifyType.confirm, null,false);
        }
    }

    //查询活跃任务状态
    public void requestTaskStatus()
    {
        FishStructs.QueryTaskInfoRequest request = new FishStructs.QueryTaskInfoRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recTaskStatusChange(int id, byte[] buff)
    {
       FishStructs.TaskInfoRespone msg = new FishStructs.TaskInfoRespone(buff);

       bool rewardCanAccept = false;
       // Stops at the first liveness task in SUCCESS state; this handler never turns the badge
       // off.
       for (int i = 0; i < msg.task_list.Count; i++)
       {
           TaskData task = Singleton<DataManager>.instance.getTask((int)msg.task_list[i].task_id);
           if(TaskType.ACTIVED==(TaskType)task.targetType)
           {
               if (TaskStatus.SUCCESS == (TaskStatus)msg.task_list[i].status)
               {
                   rewardCanAccept = true;
                   DailyTaskPanel.instance.showRewardNotify(true);
                   break;
               }
           }
       }
    }


}
