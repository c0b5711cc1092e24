/*
 * Bank panel with three forms: moving coin between the wallet and the bank, giving bank coin to
 * another player, and changing the bank password. Awake binds each button. Show(true) fills the
 * balance labels from Global.userInfo and sets the hall sub-state. Each form checks its inputs
 * locally, showing a localized message and returning at the first failure before calling
 * BankManager. The public setters and TransferRealize are the path by which results reach the
 * panel: they rewrite the balance labels, which appear on both the bank and transfer forms, and
 * two of them also clear every input.
 */
using System;
using UnityEngine;
using FishPlayerData;

public class StorageWindow : MonoBehaviour {
	
	
	public GameObject widgetButtonClose;

	public UIInput widgetInputBankNum;
	public UIInput widgetInputBankPassword;

	public UILabel widgetLabelBankCurrentGold;
	public UILabel widgetLabelBankStorageGold;

	public GameObject widgetButtonBankSave;
	public GameObject widgetButtonBankDraw;

	public UIInput widgetInputTransferID;
	public UIInput widgetInputTransferNum;
	public UIInput widgetInputTransferPassword;

	public UILabel widgetLabelTransferCurrentGold;
	public UILabel widgetLabelTransferStorageGold;

	public GameObject widgetButtonTransfer;

	public UIInput widgetLabelOldPassword;
	public UIInput widgetLabelNewPassword1;
	public UIInput widgetLabelNewPassword2;

	public GameObject widgetButtonChangePsw;
	public GameObject widgetButtonChangeCancel;

	/// <summary>
	/// Set in Awake; Instance returns null until then.
	/// </summary>
	private static StorageWindow instance;
	public static StorageWindow Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void Show(bool visible)
	{
		this.gameObject.GetComponent<ShowAnimation>().Show(visible);
		
		if(visible)
		{
			this.GetComponent<Animation>().Play();
			//init data
			Init();
			MainApp.Instance.SetHallSubState(3);
		}
		else
		{
			MainApp.Instance.SetHallSubState(0);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
		}
	}
	
	
	private void Awake()
	{
		instance = this;

		UIEventListener.Get(widgetButtonClose).onClick =  delegate(GameObject go) {
			Close();
		};
		
		UIEventListener.Get(widgetButtonBankSave).onClick =  delegate(GameObject go) {
			// Button code 1 saves and 2 draws. Bank turns them into mode 0 and mode 1 of the bank
			// request.
			Bank(1);
		};
		
		UIEventListener.Get(widgetButtonBankDraw).onClick =  delegate(GameObject go) {
			Bank(2);
		};
		
		UIEventListener.Get(widgetButtonTransfer).onClick =  delegate(GameObject go) {
			Transfer();
		};
		
		UIEventListener.Get(widgetButtonChangePsw).onClick =  delegate(GameObject go) {
			ChangePsw();
		};
		
		UIEventListener.Get(widgetButtonChangeCancel).onClick =  delegate(GameObject go) {
			CancelPsw();
		};
	
	}
	
	private void Init()
	{
		//data refresh
		SetMainUserData();
	}

	/// <summary>
	/// Called from the two-value setBankGoldLabel and from TransferRealize, so passwords and
	/// amounts do not stay in the fields after a result arrives.
	/// </summary>
	private void InitInputs()
	{
		this.widgetInputBankNum.value = string.Empty;
		this.widgetInputBankPassword.value = string.Empty;
		this.widgetInputTransferID.value = string.Empty;
		this.widgetInputTransferNum.value = string.Empty;
		this.widgetInputTransferPassword.value = string.Empty;
		this.widgetLabelOldPassword.value = string.Empty;
		this.widgetLabelNewPassword1.value = string.Empty;
		this.widgetLabelNewPassword2.value = string.Empty;
	}
	
	public void SetMainUserData()
	{
		widgetLabelBankCurrentGold.text = Global.userInfo.coin.ToString();
		widgetLabelBankStorageGold.text = Global.userInfo.bank_coin.ToString();
		widgetLabelTransferCurrentGold.text = Global.userInfo.coin.ToString();
		widgetLabelTransferStorageGold.text = Global.userInfo.bank_coin.ToString();
	}
	
	/// <summary>
	/// Checks run in this order: empty amount, empty password, negative amount, amount above
	/// 50000000. For example, 60000000 shows the limit message and sends nothing.
	/// </summary>
	private void Bank(uint value)
	{
		uint gold = 50000000;
		string message = LanguageMgr.getValue(130196);
		
		if(string.IsNullOrEmpty(widgetInputBankNum.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130197), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetInputBankPassword.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130061), 1, null, false);
			return;
		}
		// Int32.Parse accepts a leading minus, which Convert.ToUInt32 below would reject, so
		// negative input gets its own message here.
		if(Int32.Parse(widgetInputBankNum.value) < 0)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(150069), 1, null, false);
			return;
		}
		
		uint bankGold;
		bankGold = Convert.ToUInt32(widgetInputBankNum.value);
		
		string password = widgetInputBankPassword.value;
		
		if(bankGold > gold)
		{
			NotifyWindow.instance.showMessage(message, 1, null, false);
			return;
		}
		
		
		if(value == 1)
		{
			Singleton<BankManager>.instance.reqAccessBankCoinRequest(bankGold,0,password);
			
		}
		else if(value == 2)
		{
			Singleton<BankManager>.instance.reqAccessBankCoinRequest(bankGold,1,password);
		}
		
	}
	
	/// <summary>
	/// A target equal to the player's own nick is refused before the empty checks. An amount below
	/// 200000 is also refused, so 199999 fails and 200000 is sent.
	/// </summary>
	private void Transfer()
	{
		string userID = widgetInputTransferID.value;
		
		if(userID == Global.userInfo.nick)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130198), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetInputTransferID.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130199), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetInputTransferNum.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130197), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetInputTransferPassword.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130200), 1, null, false);
			return;
		}
		
		int gold = Convert.ToInt32(widgetInputTransferNum.value);
		string password = widgetInputTransferPassword.value;
		if(gold < 200000)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130201), 1, null, false);
			return;
		}
		Singleton<BankManager>.instance.reqGiveBankCoinRequest((uint)gold,userID,password);
		// Only the password is cleared here; the other fields stay until TransferRealize resets
		// them.
		widgetInputTransferPassword.value = string.Empty;
	}
	
	/// <summary>
	/// The new passwords must be non-empty, equal to each other and different from the old one. On
	/// either of the last two failures both new fields are cleared and the old one is kept.
	/// </summary>
	private void ChangePsw()
	{
		if(string.IsNullOrEmpty(widgetLabelOldPassword.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130200), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetLabelNewPassword1.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130202), 1, null, false);
			return;
		}
		
		if(string.IsNullOrEmpty(widgetLabelNewPassword2.value))
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130204), 1, null, false);
			return;
		}
		
		if(widgetLabelNewPassword1.value != widgetLabelNewPassword2.value)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130206), 1, null, false);
			widgetLabelNewPassword1.value = string.Empty;
			widgetLabelNewPassword2.value = string.Empty;
			return;
		}
		
		if(widgetLabelOldPassword.value == widgetLabelNewPassword1.value)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130208), 1, null, false);
			widgetLabelNewPassword1.value = string.Empty;
			widgetLabelNewPassword2.value = string.Empty;
			return;
		}
		
		Singleton<BankManager>.instance.reqModifyBankPassWdRequest(widgetLabelOldPassword.value,widgetLabelNewPassword1.value);
		
	}
	
	private void CancelPsw()
	{
		this.Show(false);
	}
	
	void Close()
	{
		this.Show(false);
	}
	
	//public method
	public void setBankGoldLabel(uint gold)
	{
		// Updates only the bank balance shown on both forms and leaves the inputs as typed.
		widgetLabelBankStorageGold.text = gold.ToString();
		widgetLabelTransferStorageGold.text = gold.ToString();
	}
	
	/// <summary>
	/// Refreshes both balances on both forms, then empties all inputs.
	/// </summary>
	public void setBankGoldLabel(uint curGold,uint bankGold)
	{
		widgetLabelBankCurrentGold.text = curGold.ToString();
		widgetLabelBankStorageGold.text = bankGold.ToString();
		widgetLabelTransferCurrentGold.text = curGold.ToString();
		widgetLabelTransferStorageGold.text = bankGold.ToString();
		InitInputs ();
	}

	/// <summary>
	/// Sets the same labels as the single-value setBankGoldLabel, but takes a signed amount.
	/// </summary>
	public void BankData(int gold)
	{
		widgetLabelBankStorageGold.text = gold.ToString();
		widgetLabelTransferStorageGold.text = gold.ToString();
	}

	/// <summary>
	/// Passes 0 as the second argument, where the validation messages pass 1.
	/// </summary>
	public void Message(string msg)
	{
		NotifyWindow.instance.showMessage(msg, 0, null, false);
	}
	/// <summary>
	/// Shows the success text, sets the bank balance on both forms and clears the inputs. The
	/// wallet balance labels are left unchanged.
	/// </summary>
	public void TransferRealize(int gold)
	{
		Message(LanguageMgr.getValue(130210));
		widgetLabelTransferStorageGold.text = gold.ToString();
		widgetLabelBankStorageGold.text = gold.ToString();
		widgetLabelTransferStorageGold.text = gold.ToString();
		
		InitInputs ();
	}
}
