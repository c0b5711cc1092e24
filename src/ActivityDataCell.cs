/*
 * Renders one row of an operating activity. setDataInfo stores the row and redraws the title,
 * progress, button text and reward icons from it. The button forwards the row through EventSystem
 * as GET_ACTIVITY_REWARD, and the panel decides what to do with it. Awake must run first, because
 * it looks up the child widgets and replaces dataInfo with an empty row; a cell created by
 * instantiation gets its data only after that. Reward amounts come from DataActivity by reward_id,
 * and their icons come from spriteNameDic, keyed by localized reward names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityDataCell : MonoBehaviour 
{
	private FishStructs.OperateActivityData dataInfo;
	
	private UILabel titleLabel;
	
	private UILabel processLabel;
	
	private GameObject button;
	
	private UILabel buttonLabel;
	
	private DataActivity dataActivity;
	
	private UISprite fishSprite;
	
	/// <summary>
	/// Keys are the localized reward names that DataActivity.getReward returns. A reward key
	/// outside these three has no entry, so the indexer lookup in updateActivityDataCell throws.
	/// </summary>
	private Dictionary<string, string> spriteNameDic = new Dictionary<string, string>() { { LanguageMgr.getValue(150025), "Icon_Gold" },{ LanguageMgr.getValue(150109), "Icon_Diamonds" }, { LanguageMgr.getValue(150026), "Icon_Lottery" } };

    public void setDataInfo(FishStructs.OperateActivityData dataInfo)
    {
        this.dataInfo = dataInfo;
		updateActivityDataCell();
    }

	
	private void Awake()
	{
        titleLabel = transform.Find("TitleLabel").GetComponent<UILabel>();
        processLabel = transform.Find("ProcessLabel").GetComponent<UILabel>();
        button = transform.Find("Button").gameObject;
        buttonLabel = transform.Find("Button/Label").GetComponent<UILabel>();
		fishSprite = transform.Find("Fish").GetComponent<UISprite>();
		
		UIEventListener.Get(button).onClick = (GameObject go) =>
    	{
    		onButtonClicked();
    	};
        dataInfo = new FishStructs.OperateActivityData();
        dataActivity = DataCenter.getModule<DataActivity>();
	}
	
	public void updateActivityDataCell()
	{
		// Re-enabled on every redraw because status 3 switches it off below; without this, a
		// redrawn cell would stay unclickable after it once had status 3.
		button.GetComponent<Collider>().enabled = true;
        string buttonText = string.Empty;
        string param1 = string.Empty;
        string param2 = string.Empty;
        // target_value is read as "param1:param2". For example, "1001:50" gives 1001 as the fish
        // id for type 2 rows and 50 as the progress target. Any other shape leaves both empty, so
        // the progress reads like "5/" and int.Parse gets an empty string for type 2.
        string[] target_info = dataInfo.target_value.Split(':');
        if (target_info.Length == 2) 
        {
            param1 = target_info[0];
            param2 = target_info[1];   
        }
        switch (dataInfo.type) 
        {
            case 1:
                buttonText = LanguageMgr.getValue(150036);
                
			    fishSprite.gameObject.SetActive(false);
                break;
            case 2:
                buttonText = LanguageMgr.getValue(150037);
                
                fishSprite.gameObject.SetActive(true);
                FishData fish = Singleton<DataManager>.instance.getFish(int.Parse(param1));
                fishSprite.transform.Find("Fish").GetComponent<UISprite>().spriteName = fish.icon;
                break;
            default:
                break;
        }
        
        // Status text overrides the type text: statuses 1 and 3 replace it, status 2 keeps the
        // type label, and only status 3 disables the button.
        switch(dataInfo.status)
        {
            case 1:
                buttonText = LanguageMgr.getValue(150038);
               
                break;
            case 2:
                break;
            case 3:
                buttonText = LanguageMgr.getValue(150039);
               
	            button.GetComponent<Collider>().enabled = false;
                break;
        }
        titleLabel.text = dataInfo.note;
        // An empty complete_value counts as zero, so target "1001:50" with no progress shows
        // "0/50".
        string currentValue = dataInfo.complete_value == string.Empty ? "0" : dataInfo.complete_value;
        processLabel.text = currentValue + "/" + param2;
        buttonLabel.text = buttonText;
        
        // Hides all five slots, Award1 to Award5, first, so a row with fewer rewards leaves no
        // stale icons from an earlier redraw; a sixth reward has no slot to find.
        for (int i = 1; i < 6; i ++)
        {
            UISprite awardSprite = transform.Find("Award" + i).GetComponent<UISprite>();
            awardSprite.gameObject.SetActive(false);
        }
        
        
        Dictionary<string, string> rewardDic = dataActivity.getReward((int)dataInfo.reward_id);
        int j = 1;
        // Slots fill in the dictionary's enumeration order, starting at Award1. Each slot shows
        // the amount and gets a click tip of the form name + "x" + amount.
        foreach (string key in rewardDic.Keys)
        {
            string rewardValue = rewardDic[key];
            
            UISprite awardSprite = transform.Find("Award" + j).GetComponent<UISprite>();
            awardSprite.gameObject.SetActive(true);
            awardSprite.spriteName = spriteNameDic[key];
            UILabel awardLabel = awardSprite.transform.Find("Label").GetComponent<UILabel>();
            awardLabel.text = rewardValue;

			TipsPanel.Instance.showTipOnClicked(awardSprite.gameObject, key + "x" + rewardValue);

            j ++;

        }
    }

    
    private void onButtonClicked()
    {
        EventSystem.sendEvent<FishStructs.OperateActivityData, int >(EVENT_ENUM.GET_ACTIVITY_REWARD, dataInfo, (int)NetworkManager.dispatherType.NET_DISPATCHER_TYPE_VISIT_API);
    }
}
