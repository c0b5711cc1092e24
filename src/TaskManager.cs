/*
 * Holds the player's task list from the game server and passes it to whichever task panel applies.
 * _recTaskInfoRespone replaces listTask. It refreshes TaskTipPanel while in a scene if that panel
 * is active, or TaskPanel outside a scene if that panel exists. The query, accept and complete
 * requests only send and rely on later responses. init primes the cached last daily task id.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

public class TaskManager : Singleton<TaskManager>
{
    public List<TaskInfo> listTask = new List<TaskInfo>();
    /// <summary>
    /// Zero means not yet computed; _isLastTask fills it with the highest taskID among tasks of
    /// type 1.
    /// </summary>
    private int lastDailyTaskID = 0;//每日任务的最大值。
    public TaskManager()
    {

    }

    protected override void init()
    {
        _isLastTask(0);
        MessageManager.register(110062, _recTaskInfoRespone);
    }

    public void refreshTask(List<TaskInfo> taskInfo)
    {
        // Appends without clearing, unlike _recTaskInfoRespone, so passing the same tasks twice
        // lists them twice.
        taskInfo.ForEach(i =>
            {
                listTask.Add(i);
            });
    }

    //申请查询
    public void reqQueryTaskInfoRequest()
    {
        QueryTaskInfoRequest request = new QueryTaskInfoRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recTaskInfoRespone(int id, byte[] buff)
    {
        TaskInfoRespone respone = new TaskInfoRespone(buff);
        listTask.Clear();
        respone.task_list.ForEach(i => {
            listTask.Add(i);
        });

        if (SceneManager.instance.isInScene())
        {
            if (TaskTipPanel.instance.gameObject.activeInHierarchy)
            {
                TaskTipPanel.instance.updateTaskInfoUI(listTask);
            }
        }
        else
        {
            if(TaskPanel.Instance!=null)
                TaskPanel.Instance.updateTaskInfoUI(listTask);
        }

    }

    //申请领取任务
    public void reqAcceptTaskRequest(uint taskID)
    {
        AcceptTaskRequest request = new AcceptTaskRequest();
        request.uin = Global.userInfo.uin;
        request.task_id = taskID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    //申请完成任务
    public void reqCompleteTaskRequest(uint taskID)
    {
        CompleteTaskRequest request = new CompleteTaskRequest();
        request.uin = Global.userInfo.uin;
        request.task_id = taskID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /*
     * 每日任务是否是最后一个。如果是最后一个，在完成时，会放到任务列表中刷新，如果刷新以后，点击每日任务，还会闪烁，造成错觉。
     * 所以对于最后一个任务，每次打开任务面板时，把右上角的闪烁关掉。
     * */
    private bool _isLastTask(int taskID)
    {
        // If no type-1 task exists the value stays 0 and the scan reruns on every call. Example:
        // type-1 ids 101, 102 and 105 cache 105, and only _isLastTask(105) returns true.
        if(lastDailyTaskID == 0)
        {
            List<TaskData> listTaskData = new List<TaskData>(Singleton<DataManager>.instance.getTaskList().Values);
            int len = listTaskData.Count;
            for(int i=0;i<len;i++)
            {
                if (listTaskData[i].type != 1) continue;//每日任务
                if (listTaskData[i].taskID > lastDailyTaskID)
                {
                    lastDailyTaskID = listTaskData[i].taskID;
                }
            }
        }
        if (taskID == lastDailyTaskID)
        {
            return true;
        }
        return false;
    }

}
