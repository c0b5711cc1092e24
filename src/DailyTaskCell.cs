/*
 * One row of the daily task list. The first updateUI call reads the task config through
 * DataManager, fills the name, note and liveness text, and caches the event type and target
 * number. Every call refreshes the progress text and swaps between the action button and the
 * finished mark. Clicking the button passes the cached type to TaskClickEvent.
 */
using UnityEngine;

/// <summary>
/// 任务列表单元格
/// </summary>
public class DailyTaskCell : MonoBehaviour
{
	/// <summary>
	/// 任务名
	/// </summary>
    public UILabel taskNameLabel;
    /// <summary>
    /// 任务详细
    /// </summary>
    public UILabel taskDetailLabel;
    /// <summary>
    /// 任务进度
    /// </summary>
    public UILabel taskProgressLabel;
    /// <summary>
    /// 任务活跃度标签
    /// </summary>
    public UILabel activeAddictionLabel;
    /// <summary>
    /// 任务完成标记
    /// </summary>
    public GameObject taskFinish;
    /// <summary>
    /// 点击按钮
    /// </summary>
    public GameObject button;

    private int _taskId;

    private int _taskProgress;

	private bool _isInited = false;
	
	/// <summary>
	/// 事件类型(与 TaskType 对应)
	/// </summary>
	public int _eventId;

    private string targetNum = string.Empty;

    void Awake()
    {
        // The button only forwards _eventId, so it does nothing useful until updateUI has run
        // once.
        UIEventListener.Get(button).onClick = go =>
            {
                onButtonClick();
            };
    }

    private void onButtonClick()
    {
        if (null != TaskClickEvent.instance)
        {
            TaskClickEvent.instance.onEvent((TaskType)_eventId);
        }
    }

    public void updateUI(FishStructs.TaskInfo task)
    {
        TaskData taskData = Singleton<DataManager>.instance.getTask((int)task.task_id);
		// Static text and the target are set only once per cell; later calls update progress
		// alone.
		if (!_isInited)
		{
			_eventId = taskData.targetType;
            string[] s = taskData.targetValue.Split(':');
            // Expects targetValue in prefix:number form; without a colon the index throws.
            targetNum = s[1];
            initUI(taskData);
			_isInited = true;
		}
        setTaskStatus(task);
    }

    private void initUI(TaskData data)
    {
        taskNameLabel.text = data.name;
        activeAddictionLabel.text = LanguageMgr.getValue(150063) + data.liveness;
        taskDetailLabel.text = data.note;
    }

    private void setTaskStatus(FishStructs.TaskInfo task)
    {
        string[] str = task.complete_value.Split(':');
        if (str.Length < 2)
        {
            Debug.Log("任务错误,ID:" + task.task_id);
            return ;
        }
        // For example, complete_value ending in 3 with a target of 10 shows the progress prefix,
        // then 3/10.
        taskProgressLabel.text = LanguageMgr.getValue(150064) + str[1]+"/" + targetNum;
        // Only SUCCESS hides the button; every other status, including claimed, shows it.
        if (task.status == (uint)TaskStatus.SUCCESS)
        {
            button.SetActive(false);
            taskFinish.SetActive(true);
        }
        else
        {
            button.SetActive(true);
            taskFinish.SetActive(false);
        }
    }
}
