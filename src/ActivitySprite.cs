/*
 * Shows one activity's page: its title, its time range and a scroll list of ActivityDataCell rows
 * built from DataActivity's titleDic and dataDic for the current activity id. setActivityInfo and
 * OnEnable both rebuild the page, destroying the old rows first. The title button sends
 * GET_ACTIVITY_INFO with the activity, which the panel turns into a rule request.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActivitySprite : MonoBehaviour
{
    public GameObject activityDataCell;
    private ActivityInfo activityInfo;

    private DataActivity dataActivity;

    private FishStructs.OperateActivityTitle titleInfo;

    private List<FishStructs.OperateActivityData> dataInfoList;
    

    private UILabel titleLabel;
	
	private UILabel timeLabel;
    
    private UISprite titleSprite;
   
    private UIScrollView scrollView;

    private GameObject button;


    /// <summary>
    /// Keyed by activity type; other types keep whatever sprite the title already has.
    /// </summary>
    private Dictionary<int, string> spriteNameDic = new Dictionary<int, string>() { { 21, "Image_Recharge" }, {22, "Image_Fish"} };
    private void Awake()
    {
        dataActivity = DataCenter.getModule<DataActivity>();
        titleInfo = new FishStructs.OperateActivityTitle();
        dataInfoList = new List<FishStructs.OperateActivityData>(); 
        // Until setActivityInfo runs, the empty ActivityInfo means id 0, so an OnEnable before
        // that looks up id 0.
        activityInfo = new ActivityInfo();
	    titleLabel = transform.Find("TitleSprite/TitleLabel").GetComponent<UILabel>();
	    
	    timeLabel = transform.Find("TitleSprite/TimeLabel").GetComponent<UILabel>();

        titleSprite = transform.Find("TitleSprite").GetComponent<UISprite>();
	    
        scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        button = transform.Find("TitleSprite/Button").gameObject;
        UIEventListener.Get(button).onClick = (GameObject go) =>
        {
            onButtonClicked();
        };
    }

    void OnEnable()
    {
        updateActivitySprite();
    }

    void OnDisable()
    { 
        
    }

    public void updateActivitySprite()
    {
        foreach(Transform child in scrollView.transform)
        {
            Destroy(child.gameObject);
        }


        int actId = 0;
        if (activityInfo != null)
        {
            actId = activityInfo.activityId;

        }
		
        // When an id has no title or data entry, the previous titleInfo and dataInfoList stay in
        // place and are shown again.
        if (dataActivity.titleDic.ContainsKey(actId))
        {
            titleInfo = dataActivity.titleDic[actId];
        }

        if(dataActivity.dataDic.ContainsKey(actId))
        {
            dataInfoList = dataActivity.dataDic[actId];
			// Sorts the list held in DataActivity.dataDic in place. Status outweighs data_id
			// because its comparison counts double: status 1 id 5 against status 2 id 3 gives -2 +
			// 1 = -1, so the status 1 row comes first. Rows with equal status fall back to data_id
			// order.
			dataInfoList.Sort(delegate(FishStructs.OperateActivityData x,FishStructs.OperateActivityData y)
					                {
										return x.status.CompareTo(y.status)*2 + x.data_id.CompareTo(y.data_id);	
									});
        }

        titleLabel.text = titleInfo.title;
        // Both ends are Unix timestamps converted by DataActivity.
        timeLabel.text = "活动时间:" + dataActivity.UnixTimestampToDateTime(titleInfo.begin_time) + "~" + dataActivity.UnixTimestampToDateTime(titleInfo.end_time);

        if( spriteNameDic.ContainsKey(activityInfo.type))
        {
            titleSprite.spriteName = spriteNameDic[activityInfo.type];
        }

        // Rows stack downward from y 90 in steps of 110: row 0 sits at 90 and row 2 at -130.
        float startPositionY = 90;
        float deltaY = 110;
        foreach (FishStructs.OperateActivityData dataInfo in dataInfoList)
        {
            int index = dataInfoList.IndexOf(dataInfo);

            GameObject cellObj = NGUITools.AddChild(scrollView.gameObject, activityDataCell);
			cellObj.transform.localPosition = new Vector3(0, startPositionY - deltaY*index,0);
			cellObj.name = "ActivityDataCell" + index;
			ActivityDataCell dataCell = cellObj.transform.GetComponent<ActivityDataCell>();
			dataCell.setDataInfo(dataInfo);
        }

        scrollView.ResetPosition();



    }

    public void setActivityInfo(ActivityInfo activityInfo)
    {
        this.activityInfo = activityInfo;
        updateActivitySprite();
    }

    private void onButtonClicked()
    {
        EventSystem.sendEvent<ActivityInfo,int>(EVENT_ENUM.GET_ACTIVITY_INFO, activityInfo, (int)NetworkManager.dispatherType.NET_DISPATCHER_TYPE_VISIT_API);
    }
}
