/*
 * Drives the liveness reward strip in the daily task window. initRewardIcon runs once with the
 * configured liveness tasks. It wires each icon's click handlers, builds the tooltip text and
 * places each icon along the slider at its target's share of the maximum. setRewardStatus then
 * maps server task states onto icon sprites, colliders and the claimable flags in
 * _rewardStatusList, and moves the slider to the current liveness. Clicking a claimable icon sends
 * a gift request through DailyTaskManager and remembers that icon; when the manager raises
 * OnGetTaskReward, onRewardAccepted marks it claimed and hides the notify badge once nothing is
 * claimable. maxActive comes from initRewardIcon, so it must run before setRewardStatus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 处理活跃度奖励控制
/// </summary>
public class ActiveReward : MonoBehaviour
{
	/// <summary>
	/// 存储icon的容器
	/// </summary>
    public List<GameObject> rewardIconList;
    /// <summary>
    /// 存储评分活跃度数字
    /// </summary>
    public List<UILabel> activeLableList;
   /// <summary>
   /// 当前活跃度数字
   /// </summary>
    public UILabel curActiveLabel;
    /// <summary>
    /// 滚动条控件
    /// </summary>
    public UISlider slider;
    /// <summary>
    /// 滚动条图标
    /// </summary>
    public Transform thumb;
    /// <summary>
    /// 记录点击中的图标按钮
    /// </summary>
    private GameObject selectedkReward;
    /// <summary>
    /// 记录领取奖励图标	的下标
    /// </summary>
    private int _selectRewardIndex;
    /// <summary>
    /// 记录存储id和game对象的对象
    /// </summary>
    private Dictionary<int, GameObject> _dictRewardUi = new Dictionary<int, GameObject>();
    /// <summary>
    /// 记录服务器活跃度图标
    /// </summary>
    private List<bool> _rewardStatusList = new List<bool>() { false ,false,false,false,false };
    /// <summary>
    /// 记录总活跃度
    /// </summary>
    private float maxActive;

    private float width;

    float startX ;


    void Awake()
    {
        
    }

    void Start()
    {
        // Subscribed for this object's lifetime; removed in OnDestroy.
        Singleton<DailyTaskManager>.instance.OnGetTaskReward += onRewardAccepted;
    }

    void OnDestroy()
    {
        Singleton<DailyTaskManager>.instance.OnGetTaskReward -= onRewardAccepted;
    }


    private void onRewardClick(int objIndex,int id)
    {
        // Only icons flagged claimable by setRewardStatus send a request. The index and icon are
        // stored so onRewardAccepted can update that same slot when the reply arrives.
        if(_rewardStatusList[objIndex])
        {
            _selectRewardIndex = objIndex;
            Singleton<DailyTaskManager>.instance.requestLivenessGift(id);
            selectedkReward = rewardIconList[objIndex];
        }
    }
    /// <summary>
    /// 初始化Reward icon
    /// </summary>
    public void initRewardIcon(List<TaskData> taskList)
    {
        if (taskList.Count <= 0)
            return;

        // The last task's target is taken as the maximum, so the list is expected in ascending
        // target order. For example, targets ending in 20, 50 and 100 give maxActive 100.
        maxActive = getActiveValue(taskList[taskList.Count - 1].targetValue);


        for (int i = taskList.Count - 1; i >=0; i--)
        {
            // The for loop variable is shared by all closures, so without this copy every click
            // handler would see the final value of i, which is -1.
            var index = i;
            GameObject rewardIconButton = rewardIconList[index].transform.Find("RewardSprite").gameObject;
            rewardIconButton.GetComponent<Collider>().enabled = true;
            UIEventListener.Get(rewardIconButton).onClick = go =>
                {
                    onRewardClick(index, taskList[index].taskID);
                };

            RewardData rewardData = Singleton<DataManager>.instance.getReward(taskList[index].rewardID);
            // With no reward row, the icon keeps its click handler but gets no tooltip, no
            // dictionary entry, no liveness label and no position.
            if (null == rewardData)
                continue;

            string str = LanguageMgr.getValue(150061);
            
            string goldStr = string.Empty, ticketStr = string.Empty, diamondStr = string.Empty;

            if (rewardData.gold > 0)
                goldStr = rewardData.gold + LanguageMgr.getValue(150025);
            if (rewardData.ticket > 0)
                ticketStr = "\n" + rewardData.ticket + "奖券";
            if (rewardData.diamond > 0)
                diamondStr = "\n" + rewardData.diamond + "钻石";
            // For example, gold 500, ticket 2 and diamond 0 give the header text, then 500 with
            // the gold word, then a new line with the ticket count; any zero amount adds nothing.
            str += goldStr + ticketStr + diamondStr;

            GameObject clickBg = rewardIconList[index].transform.Find("ClickBg").gameObject;
            UIEventListener.Get(clickBg).onClick = go =>
            {
                clickEvent(rewardIconList[index].transform, str);
            };
            
            // Dictionary.Add throws on a repeated task id, so a second call with the same list
            // would fail here.
            _dictRewardUi.Add(taskList[index].taskID, rewardIconList[index]);

            float value = getActiveValue(taskList[i].targetValue);
            // For example, a target of 40 with maxActive 100 gives 0.4 along the slider.
            float sliderValue = value / maxActive;

            activeLableList[i].text = value + LanguageMgr.getValue(150062);

            // This moves the shared slider only to read back the thumb's x position;
            // setCurrentActive later sets the slider to the real liveness.
            setIconPosition(rewardIconList[i], sliderValue);

        }
    }

    private void clickEvent(Transform t, string msg)
    {
        TipsPanel.Instance.showRewardDetailWin(t, msg);
    }

    private float getActiveValue(string str)
    {
        // Parses text of the form prefix:number and returns the number. With fewer than two parts
        // it returns 0; a non-numeric second part makes float.Parse throw.
        string[] values = str.Split(':');
        if(values.Length<2)
        {
            return 0;
        }
        return float.Parse(values[1]);
    }

    public void setRewardStatus(List<FishStructs.TaskInfo> taskList)
    {
        // index counts only liveness tasks, so the nth liveness task in the server list drives the
        // nth icon and flag. That server order must match the config order used in initRewardIcon.
        int index = 0;
        int active = 0;
        bool canGet = false;
       
        for(int i = 0; i < taskList.Count;i++)
        {
            TaskData taskData = Singleton<DataManager>.instance.getTask((int)taskList[i].task_id);

            if(taskData.targetType==(int)TaskType.ACTIVED)
            {
                string[] str = taskList[i].complete_value.Split(':');
                if (str.Length < 2)
                {
                    Debug.Log("任务错误,ID:" + taskList[i].task_id);
                    // An early return here skips setCurrentActive and the notify update, leaving
                    // the slider and badge from the previous call.
                    return;
                }
                // active is overwritten by each liveness task, so the progress of the last one in
                // the list becomes the displayed current liveness.
                active = int.Parse(str[1]);

                float value = getActiveValue(taskData.targetValue);

                GameObject rewardButton = rewardIconList[index].transform.Find("RewardSprite").gameObject;

                if (taskList[i].status == (uint)TaskStatus.GETED)
                {
                    _rewardStatusList[index] = false;
                    rewardButton.GetComponent<UISprite>().spriteName = "money8";
                    rewardButton.GetComponent<Collider>().enabled = false;
                }
                else if (taskList[i].status == (uint)TaskStatus.SUCCESS)
                {
                    canGet = true;
                    _rewardStatusList[index] = true;
                    rewardButton.GetComponent<UISprite>().spriteName = "money9";
                    rewardButton.GetComponent<Collider>().enabled = true;
                }
                else if (taskList[i].status == (uint)TaskStatus.OVER)
                {
                    // OVER leaves _rewardStatusList untouched and only shows the same sprite that
                    // onRewardAccepted uses for a claimed reward.
                    rewardButton.GetComponent<UISprite>().spriteName = "money10";
                    rewardButton.GetComponent<Collider>().enabled = false;
                }

                index++;
            }
        }

        setCurrentActive(active);
        if (canGet)
            DailyTaskPanel.instance.showRewardNotify(true);
        else
            DailyTaskPanel.instance.showRewardNotify(false);
    }

    private void setButtonStatus(GameObject button, bool enabled)
    {
        Color grey = new Color(0.3f, 0.3f, 0.3f);
        Color white = new Color(1f, 1f, 1f);
        if (enabled)
        {
            button.GetComponent<UISprite>().color = white;
            button.transform.Find("Sprite").GetComponent<UISprite>().color = white;
        }
        else
        {
            button.GetComponent<UISprite>().color = grey;
            button.transform.Find("Sprite").GetComponent<UISprite>().color = grey;
        }
    }

    public void onRewardAccepted()
    {
        // Relies on onRewardClick having stored the icon; this handler does not check which task
        // the reply was for.
        GameObject rewardButton = selectedkReward.transform.Find("RewardSprite").gameObject;
        rewardButton.GetComponent<UISprite>().spriteName = "money10";
        rewardButton.GetComponent<Collider>().enabled = false;
        _rewardStatusList[_selectRewardIndex] = false;
        // The badge is only turned off here; one remaining claimable slot keeps it visible.
        if (!anyAcceptableReward())
        {
            DailyTaskPanel.instance.showRewardNotify(false);
        }
    }

    private bool anyAcceptableReward()
    {
        for (int i = 0; i < _rewardStatusList.Count; i++)
        {
            if (_rewardStatusList[i])
                return true;
        }
        return false;
    }


    private void setCurrentActive(int curActive)
    {
        curActiveLabel.text =curActive.ToString();

        // maxActive is a float, so the division does not truncate: 60 / 100 gives 0.6. Before
        // initRewardIcon has set maxActive, the result is not a finite fraction.
        float value = curActive/maxActive;
        slider.value = value;
    }
    private void setIconPosition(GameObject go, float value)
    {
        slider.value = value;
        Transform thumb = this.thumb;
        // Icons near the right end (past 90%) are nudged 2 units left of the thumb; all others sit
        // exactly at the thumb's x.
        if (value > 0.9f)
        {
            go.transform.localPosition = new Vector3( thumb.localPosition.x - 2, go.transform.localPosition.y, 0);
        }
        else
        {
            go.transform.localPosition = new Vector3(thumb.localPosition.x, go.transform.localPosition.y, 0);
        }

    }

}
