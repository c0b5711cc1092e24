/*
 * Drives the gift-code panel. The button sends the trimmed input to ActivityManager and clears the
 * field. ResultNotice later turns the server's result code into either a reward window or a
 * message. The static Instance points at the most recently awakened panel.
 */
using UnityEngine;
using cShare;
using System.Collections.Generic;

public class ExchangeCdKey : MonoBehaviour {
	private static ExchangeCdKey instance;
	private GameObject btnExchangeCdKey;
	private UIInput cdKey;
	private UILabel contentLabel;

	/// <summary>
	/// Codes run from 0 to 5 in declaration order, and ResultNotice compares them with the server's
	/// code. Reordering the members therefore changes which message is shown.
	/// </summary>
	private enum RESULT_CODE
	{
		SUCCESS,
		KEY_NOT_EXIST,
		OUT_OF_TIME,
		KEY_USED,
		CHANNEL_ERROR,
		USER_USED,
	}

	public static ExchangeCdKey Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake(){
		instance = this;
		cdKey = transform.Find("cdkInput").GetComponent<UIInput>();
		btnExchangeCdKey = transform.Find("btnCdKey").gameObject;
		contentLabel = transform.Find("ContentLabel").GetComponent<UILabel>();
		UIEventListener.Get(btnExchangeCdKey).onClick = delegate (GameObject go){
			reqExchangeCdKey();
		};
		// Falls back to text 150043 when key 130470 returns null.
		contentLabel.text = LanguageMgr.getValue(130470) != null ? LanguageMgr.getValue(130470) : LanguageMgr.getValue(150043);
	}

	void OnEnable(){
		// Clears any leftover input each time the panel is shown.
		cdKey.value = string.Empty;
	}

 	void reqExchangeCdKey(){
		Singleton<ActivityManager>.instance.reqGiftRequest(trim(cdKey.value));
		cdKey.value = string.Empty;
	}

	private string trim(string text){
		string result=text.Trim();
		return result;
	}

	public void ResultNotice(uint Code,List<CdKeyRewardData> rewardList){
		// Success opens the reward window with the given list. A missing key and a channel error
		// share one message, and any unlisted code shows a generic one.
		switch (Code)
		{
			case (uint)RESULT_CODE.SUCCESS:
				CdKeyNotifyWindow.Instance.UpdateInfo(rewardList,LanguageMgr.getValue(150044), LanguageMgr.getValue(150240),string.Empty);
				break;
			case (uint)RESULT_CODE.KEY_NOT_EXIST:
			case (uint)RESULT_CODE.CHANNEL_ERROR:
				NotifyWindow.instance.showMessage(LanguageMgr.getValue(150045),1);
                break;
            case (uint)RESULT_CODE.OUT_OF_TIME:
				NotifyWindow.instance.showMessage(LanguageMgr.getValue(150046),1);
                break;
            case (uint)RESULT_CODE.KEY_USED:
				NotifyWindow.instance.showMessage(LanguageMgr.getValue(150047),1);
                break;
			case (uint)RESULT_CODE.USER_USED:
				NotifyWindow.instance.showMessage(LanguageMgr.getValue(150048),1);
                break;
			default :
				NotifyWindow.instance.showMessage(LanguageMgr.getValue(150049),1);
				break;
		}
	}
}
