/*
 * Holds the task tip panel's parts. Awake stores a static instance, finds the Reward window and
 * hides it, and caches the TaskPromptInfo rows for the daily and challenge tasks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务提示面板
/// </summary>
public class TaskTipPanel : MonoBehaviour
{
    public static TaskTipPanel instance;


    //任务奖励提示
    private RewardWindow _rewardWindow;
	
    private TaskPromptInfo _dailyTaskInfo;

    private TaskPromptInfo _challengeTaskInfo;
	
    void Awake()
    {
        instance = this;

        _rewardWindow = transform.Find("Reward").GetComponent<RewardWindow>();
        _rewardWindow.showWin(false);

        _dailyTaskInfo = transform.Find("DailyTask").GetComponent<TaskPromptInfo>();
        _challengeTaskInfo = transform.Find("ChallengeTask").GetComponent<TaskPromptInfo>();

    }

    public void showPanel(bool bShow)
    {
    }
    public void updateTaskInfoUI(List<FishStructs.TaskInfo> listTask)
    {
    }
	
    private void _showRwardWin(bool bShow)
    {
        _rewardWindow.showWin(bShow);
    }
	

    /// <summary>
    /// The name matches the message TaskPromptInfo sends to its parent on finish. SendMessage finds
    /// this method by name and passes the TaskInfo.
    /// </summary>
    public void clkFinishTask(FishStructs.TaskInfo task)
    {
    }
}
