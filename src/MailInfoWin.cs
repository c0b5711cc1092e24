/*
 * Shows one mail in a popup: the greeting, the body text and up to three reward slots, each slot
 * an icon with a count label. Awake caches the three slots in display order, hooks the confirm
 * button and hides the window. showMailInfo then fills the text, the slots and the button caption.
 * Pressing the button asks MailManager for the mail's reward, removes the mail from MailPanel and
 * closes this window, using the id stored by the last showMailInfo.
 */
#define debug
using UnityEngine;
using System.Collections.Generic;

public class MailInfoWin : MonoBehaviour {
	public UILabel mailInfoWinTitle;
	public UILabel mailInfoLabel;
	public GameObject btnSure;
	/// <summary>
	/// Id of the mail now shown, set by showMailInfo and read when the button is pressed.
	/// </summary>
	private int _mailId;

	// 0 = Gold 
	// 1 = Ticket
	// 2 = Diamonds
	private List<UISprite> rewardSprite = new List<UISprite>();
	/// <summary>
	/// Both lists hold the same three slots in the same order, so index i of rewardSprite and index
	/// i of rewardLabel always refer to one slot.
	/// </summary>
	private List<UILabel> rewardLabel = new List<UILabel>();	
	private UISprite reward1Sprite;
	private UISprite reward2Sprite;
	private UISprite reward3Sprite;
	private UILabel  reward1Label;
	private UILabel  reward2Label;
	private UILabel  reward3Label;

	void Awake () 
	{
		reward1Sprite = transform.Find ("Reward1").GetComponent<UISprite> ();
		reward2Sprite = transform.Find ("Reward2").GetComponent<UISprite> ();
		reward3Sprite = transform.Find ("Reward3").GetComponent<UISprite> ();
		reward1Label  = transform.Find ("Reward1/Label").GetComponent<UILabel> ();
		reward2Label  = transform.Find ("Reward2/Label").GetComponent<UILabel> ();
		reward3Label  = transform.Find ("Reward3/Label").GetComponent<UILabel> ();
		rewardSprite.Add (reward1Sprite);
		rewardSprite.Add (reward2Sprite);
		rewardSprite.Add (reward3Sprite);
		rewardLabel.Add (reward1Label);
		rewardLabel.Add (reward2Label);
		rewardLabel.Add (reward3Label);

		UIEventListener.Get (btnSure).onClick = delegate (GameObject obj) {
			_clickAccept ();
		};
		// The window starts hidden and is only shown from outside.
		gameObject.SetActive (false);
	}
	
	public void showMailInfo (int mailId, string mailInfo, int money, int coin, int ticket)
	{
		_mailId = mailId;
		// The header is a localized prefix, then the player's nick and a colon, then a newline;
		// the body follows, indented by five spaces.
		string text = LanguageMgr.getValue (130038) + Global.userInfo.nick+":\n";
		mailInfoLabel.text = text + "     " + mailInfo;
		// If any reward is nonzero, the reward slots are filled and the button gets one caption.
		// Otherwise the button gets the other caption and all three slots are hidden.
		if (money != 0 || coin != 0 || ticket != 0) 
		{
			// The coin argument is shown with the gold icon and the money argument with the
			// diamond icon, because setReward takes (diamond, gold, ticket).
			setReward (money, coin, ticket);
			setButtonLabel (LanguageMgr.getValue (130041));
		} else 
		{
			setButtonLabel (LanguageMgr.getValue (130042));
			for (int i = 0; i < 3; i++) 
			{
				rewardSprite [i].gameObject.SetActive (false);
			}
		}
	}	

	private void setButtonLabel (string text)
	{
		btnSure.transform.Find ("Label").GetComponent<UILabel> ().text = text;
	}
	private void _clickAccept ()
	{
		// This runs whether or not the mail carried rewards; the request is sent first, and then
		// the mail is deleted from the panel and the window is closed.
		MailManager.instance.reqMailRewardRequest(_mailId);
		MailPanel.Instance.deleteMail(_mailId);
		MailPanel.Instance.closeMainInfoWin();
	}
	/// <summary>
	/// Fills slots from the left in the fixed order gold, ticket, diamond, skipping zero amounts,
	/// then hides the slots left over. Example: gold 0, ticket 5, diamond 2 puts the ticket in slot
	/// 0 and the diamond in slot 1, and hides slot 2.
	/// </summary>
	private void setReward (int diamond, int gold, int ticket)
	{
		int index = 0;
		if (gold != 0) 
		{
			rewardSprite [index].spriteName = "Icon_Gold";
			rewardLabel [index].text = gold.ToString ();
			rewardSprite [index++].gameObject.SetActive (true);
		}
		if (ticket != 0) 
		{
			rewardSprite [index].spriteName = "Icon_Lottery";
			rewardLabel [index].text = ticket.ToString ();
			rewardSprite [index++].gameObject.SetActive (true);
		}
		if (diamond != 0) 
		{
			rewardSprite [index].spriteName = "Icon_Diamonds";
			rewardLabel [index].text = diamond.ToString ();
			rewardSprite [index++].gameObject.SetActive (true);
		}
		for (; index < 3; index++) 
		{
			rewardSprite [index].gameObject.SetActive (false);
		}
		
	}
}
