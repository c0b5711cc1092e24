/*
 * Online-time gift panel. Each configured gift gets a cell with a duration, gold and ticket
 * amounts, and a state: accepted, claimable, counting down, or not yet available. Showing the
 * panel asks GiftManager for gift state. updateUI takes the current gift key and the online time,
 * lays out every cell, and starts a countdown for the current gift when it is not yet due. When
 * the countdown ends, Update reveals that cell's accept button. Accepting sends the claim, plays
 * the gold effect and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineGiftPanel : MonoBehaviour {
	private List<ActivityData> giftList;
	private GameObject btnClose;
	public  static OnlineGiftPanel instance;
	private List<GameObject> onlieGiftCellList = new List<GameObject>();
	public GameObject giftCell;
	public GameObject gride;
	/// <summary>
	/// Seconds until the current gift becomes claimable; Update counts it down only while
	/// reflashTime is true.
	/// </summary>
	private float leftTime = 20f;
	private bool reflashTime;
	public UILabel goldLabel;
	public GameObject coin;
	public Transform effectParent;
	private UILabel ticketLabel;
	private UILabel moneyLabel;
	private UIButton notAvailableButton;
	/// <summary>
	/// Points at the current cell's time label, assigned in updateUI, so Update can refresh the
	/// countdown text.
	/// </summary>
	private UILabel timeLabel;
	/// <summary>
	/// actKey of the gift currently in progress; updateUI overwrites it.
	/// </summary>
	private int currentGiftID = 9;
	void Awake(){
	
		instance = this;
		btnClose = transform.Find ("BtnClose").gameObject;
		UIEventListener.Get (btnClose).onClick = delegate(GameObject go) {
			showPanel(false);
		};
		// The panel starts hidden. Start runs once the object is first activated, and only then
		// are the cells built.
		gameObject.SetActive (false);
	}
	// Use this for initialization
	void Start () {
		initGiftCell();
	}
	
	void Update () {
		if(reflashTime)
		{
			leftTime -= Time.deltaTime;
			if(leftTime <= 0)
			{
				leftTime = 0;
				reflashTime = false;
				// At zero the countdown stops for good and the current cell is switched to
				// claimable.
				setGiftAvailable();
			}else
			{
				timeLabel.text = QwCountdown.TimeCountdown(leftTime);
			}
		}
	}

	public void showPanel(bool bShow)
	{
		gameObject.SetActive (bShow);
		if (bShow) {
			GiftManager.instance.reqOnlineGiftRequest();
		}
	}
	/// <summary>
	/// Returns the position in giftList of the gift whose actKey matches, or -1 when none matches.
	/// </summary>
	private int _getIndexOfGiftCellByKey(int actKey){
		for (int i = 0; i < giftList.Count; i++) {
			if(giftList[i].actKey == actKey){
				return i;
			}
		}
		return -1;
	}
	private void setGiftAvailable()
	{
		int index = _getIndexOfGiftCellByKey(currentGiftID);
		GameObject acceptGiftButton = onlieGiftCellList[index].transform.Find("AcceptButton").gameObject;
		acceptGiftButton.SetActive(true);
		timeLabel.gameObject.SetActive (false);
	}
	/// <summary>
	/// Creates one cell per configured gift under the grid and names them gift0, gift1 and so on.
	/// It returns early when the cell count already equals the gift count, so it adds no duplicate
	/// cells.
	/// </summary>
	private void initGiftCell()
	{
		giftList = DataManager.instance.getOnlineGiftList ();
		if (onlieGiftCellList.Count == giftList.Count) 
		{
			return;
		}
		for (int i = 0; i < giftList.Count; i++) 
		{
			GameObject go = NGUITools.AddChild(gameObject, giftCell);
			go.transform.parent = gride.transform;
			go.name = "gift"+i;
			onlieGiftCellList.Add(go);
		}
		gride.GetComponent<UIGrid> ().Reposition ();
	}
	/// <summary>
	/// Indexes onlieGiftCellList by giftList position, so the cells must already have been built by
	/// initGiftCell. Cells before the current gift's index are shown as accepted, the current one
	/// as claimable or counting down, and later ones as not available. A currentID of 0 marks every
	/// cell as accepted.
	/// </summary>
	public void updateUI(int currentID, int onlineTime)
	{
		currentGiftID = currentID;
		if (giftList == null) {
			giftList = DataManager.instance.getOnlineGiftList ();
		}
		int indexOfCurrentID = _getIndexOfGiftCellByKey(currentGiftID);
		int rewardType = 0;
		int count = giftList.Count;
		for(int i = 0; i < count; i++)
		{
			rewardType = (int)giftList[i].rewardID;
			RewardData rd = DataManager.instance.getReward(rewardType);
			GameObject curCell = onlieGiftCellList[i];
			// actValue is divided by 60 and truncated for the description, so 150 becomes 2.
			int CellTime = (int)giftList[i].actValue/60;
			//初始化
			//描述
			curCell.transform.Find("GiftDesLabel").GetComponent<UILabel>().text = LanguageMgr.getValue (130049)+(CellTime)+"分钟";
			//金币
			curCell.transform.Find("GoldLabel").GetComponent<UILabel>().text = rd.gold.ToString();
			//奖券
			curCell.transform.Find("TicketLabel").GetComponent<UILabel>().text = rd.ticket.ToString();
			//钱
			curCell.transform.Find("MoneyLabel").GetComponent<UILabel>().text = "0";

			GameObject acceptGiftButton = curCell.transform.Find("AcceptButton").gameObject;
			GameObject acceptedGiftButton =  curCell.transform.Find("AcceptedButton").gameObject;
			GameObject notAvailableButton  = curCell.transform.Find("NotAvailableButton").gameObject;
			UILabel timeLabel =  curCell.transform.Find("TimeLabel").GetComponent<UILabel>();
			if(currentID == 0 || i < indexOfCurrentID)//礼物领完;已领取
			{
				acceptedGiftButton.SetActive(true);
				acceptGiftButton.SetActive(false);
				notAvailableButton.gameObject.SetActive(false);
				timeLabel.gameObject.SetActive (false);
			}else if(i == indexOfCurrentID)
			{
				// Time left is the gift's actValue minus the online time. For example, 300 minus
				// 120 leaves a countdown of 180; a result of 0 or less makes the gift claimable at
				// once.
				leftTime = (int)giftList[i].actValue - onlineTime;
				acceptedGiftButton.SetActive (false);
				notAvailableButton.gameObject.SetActive(false);
				if (leftTime <= 0) 
				{
					acceptGiftButton.SetActive (true);
					reflashTime = false;
					timeLabel.gameObject.SetActive (false);
				}else
				{
					acceptGiftButton.SetActive (false);
					reflashTime = true;
					// Hands this cell's label to the field so that Update refreshes the countdown
					// on it.
					this.timeLabel = timeLabel;
					timeLabel.gameObject.SetActive(true);
					timeLabel.text = leftTime.ToString ();
					acceptGiftButton.SetActive (false);
					
				}
				//通过回调处理
				UIEventListener.Get (acceptGiftButton).onClick = delegate (GameObject g) {
					// The delegate reads the currentGiftID field when it is clicked, not the value
					// held when it was assigned.
					clkAcceptGift(currentGiftID);}; 
			}else if(i > indexOfCurrentID)
			{
				notAvailableButton.gameObject.SetActive(true);
				acceptGiftButton.SetActive(false);
				acceptedGiftButton.SetActive(false);
				timeLabel.gameObject.SetActive (false);
			}

		}
	}
	private void clkAcceptGift(int actKey)
	{
		GiftManager.instance.reqGetOnlineGiftRequest (actKey);
		GoldEffect.instance.playGiftEffect();
		showPanel(false);
	}
}
