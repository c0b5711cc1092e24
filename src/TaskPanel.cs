/*
 * Hall panel with two task tabs, daily and challenge, each drawn by a TaskInfoUI child. Opening it
 * requests task data from TaskManager, and updateTaskInfoUI later routes each returned task to a
 * widget by its configured type. Closing it returns the hall to its main window. A "don't prompt
 * again" toggle is mirrored into IsShowPrompt.
 */
using System.Collections.Generic;
using UnityEngine;
using FishStructs;

public class TaskPanel : MonoBehaviour
{
    private GameObject _closeButton;

    public GameObject btnTask1;
    public GameObject btnTask2;
    public GameObject task1;
    public GameObject task2;

    private TaskInfoUI _dailyTaskInfo;      //日常任务
    private TaskInfoUI _challengeTaskInfo;  //挑战任务

    private UIToggle _promptToggle;    //不再提示toggle

    /// <summary>
    /// Starts true and changes only when clkTogglePrompt copies the toggle's value.
    /// </summary>
    private bool _bShowPrompt = true;
    public bool IsShowPrompt
    {
        get { return _bShowPrompt; }
        set { _bShowPrompt = value; }
    }

    private static TaskPanel instance;
    public static TaskPanel Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
        _closeButton = transform.Find("BtnClose").gameObject;
        _dailyTaskInfo = transform.Find("TaskInfo1").GetComponent<TaskInfoUI>();
        _challengeTaskInfo = transform.Find("TaskInfo2").GetComponent<TaskInfoUI>();
        _promptToggle = transform.Find("ToggleShowPrompt").GetComponent<UIToggle>();

        UIEventListener.Get(btnTask1).onClick = (GameObject go) =>
        {
            showTask1();
        };
        UIEventListener.Get(btnTask2).onClick = (GameObject go) =>
        {
            showTask2();
        };
        UIEventListener.Get(_closeButton).onClick = (GameObject go) =>
        {
            _clkClose();
        };
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="bShow"></param>
    public void showPanel(bool bShow)
    {
        // Closing resets the hall sub-state to 0 and shows the main hall window. Opening sends the
        // task query and sets sub-state 10.
        this.gameObject.GetComponent<ShowAnimation>().Show(bShow);

        if (bShow == false)
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
        else
        {
            TaskManager.instance.reqQueryTaskInfoRequest();
            MainApp.Instance.SetHallSubState(10);
        }
    }

    /// <summary>
    /// 更新任务信息
    /// </summary>
    /// <param name="listTask"></param>
    public void updateTaskInfoUI(List<TaskInfo> listTask)
    {
        int count = listTask.Count;

        for (int i = 0; i < count; i++)
        {
            // The type comes from the task table, not from the packet. Type 1 goes to the daily
            // widget and any other value to the challenge widget, each call passing its slot
            // number, 1 or 2.
            int nTaskType = DataManager.instance.getTask((int)listTask[i].task_id).type;
            if (nTaskType == 1)     //日常任务
            {
                _dailyTaskInfo.updateUI(listTask[i], 1);
            }
            else
            {
                _challengeTaskInfo.updateUI(listTask[i], 2);           
            }
        }
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    private void _clkClose()
    {
        showPanel(false);
    }

    /// <summary>
    /// 点击日常任务
    /// </summary>
    public void _clkTaskDaily()
    {
        _promptToggle.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击toggle
    /// </summary>
    public void clkTogglePrompt()
    {
        IsShowPrompt = _promptToggle.value;
    }

    /// <summary>
    /// 显示全部完成标签
    /// </summary>
    /// <param name="objArray"></param>
    public void showFinishTaskLabel(object[] objArray)
    {
        // Expects a two-element array: a bool saying all tasks are finished, and the GameObject of
        // the label to toggle. Other types make the casts throw. When finished, both the prompt
        // toggle and that label are hidden.
        bool bFinish = (bool)objArray[0];
        GameObject _finishTaskLabel = (GameObject)objArray[1];

        _promptToggle.gameObject.SetActive(!bFinish);
        _finishTaskLabel.SetActive(!bFinish);
    }

    /// <summary>
    /// 显示每日任务
    /// </summary>
    public void showTask1()
    {
        task1.SetActive(true);
        task2.SetActive(false);
    }

    /// <summary>
    /// 显示挑战任务
    /// </summary>
    public void showTask2()
    {
        task1.SetActive(false);
        task2.SetActive(true);
    }
}
