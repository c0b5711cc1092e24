using UnityEngine;
public class ActivityInfo
{
    /// <summary>
    /// 活动id
    /// </summary>
    public int activityId;
    /// <summary>
    /// 活动类型
    /// </summary>
    public int type;
    /// <summary>
    /// 活动名称
    /// </summary>
    public string title = string.Empty;
    
    
    /// <summary>
    /// Copied as is from activity data; nothing in these files reads it.
    /// </summary>
    public int priority;

    /// <summary>
    /// 活动奖励是否可领取
    /// </summary>
    public bool receivable;


    public bool newActivity;

}
