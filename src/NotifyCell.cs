/*
 * A notification cell that lives for 20 seconds, showing the seconds left, and then removes itself
 * and asks GameNotify to re-lay its grid. setData stores either a room id (with text) or a mail
 * id. A click opens the room notice or requests that the mail be read, and then removes the cell
 * in the same way.
 */
using UnityEngine;

public class NotifyCell : MonoBehaviour {

	private GameNotifyType _type;
	private uint _roomID;
	private uint _mailID;
	private string _text;
	private UILabel timeLabel;
	/// <summary>
	/// Seconds left before the cell removes itself.
	/// </summary>
	private float time = 20f;

	void Awake()
	{
		timeLabel = transform.Find ("TimeLabel").GetComponent<UILabel> ();
	}
	void Update()
	{
		if (time > 0) {
			time -= Time.deltaTime;
			// When the countdown reaches zero, the timer is clamped to 0 so Update stops counting,
			// the grid is repositioned and the cell is destroyed.
			if (time <= 0) {
				time = 0;
				repositonGrid();
				Destroy(gameObject);
			}
			// Seconds are rounded up, so 0.2 seconds left shows as 1.
			timeLabel.text = "(" + Mathf.Ceil (time) + LanguageMgr.getValue (130048);
		}
	}

	public void setData(GameNotifyType type, uint id, string text)
	{
		_type = type;
		// Text is kept only for room notices; for any other type only the mail id is stored.
		if (type == GameNotifyType.Room) {
			_roomID = id;
			_text = text;
		} else {
			_mailID = id;
		
		}
	}
	/// <summary>
	/// This overload leaves _text unchanged.
	/// </summary>
	public void setData(GameNotifyType type, uint id)
	{
		_type = type;
		if (type == GameNotifyType.Room) {
			_roomID = id;
		} else {
			_mailID = id;
		}
	}
	
	void OnClick ()
	{
		if (_type == GameNotifyType.Room) {
			GameNotify.instance.showRoomNotifyWin(_text);
			GameNotify.instance.roomID = _roomID;
		} else if (_type == GameNotifyType.Mail) {
			FishStructs.NewMailInfo mailInfo = null;
			// Searches the mail list for the stored mail id and stops at the first match.
			foreach (FishStructs.NewMailInfo info in MailManager.instance.mailList) {
				if (info.mail_id == _mailID) {
					mailInfo = info;
					break;
				}
			}
			MailManager.instance.reqReadMailRequest(mailInfo.mail_id);
			
		}
		// Either kind of click ends the cell, exactly as the timeout does.
		repositonGrid ();
		Destroy (gameObject);
	}
	private void repositonGrid ()
	{
		GameNotify.instance.repositionGrid ();
	}
}
