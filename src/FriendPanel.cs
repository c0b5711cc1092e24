/*
 * Shows the friend list and the blacklist from one list of FriendInfo entries. Entries with f_type
 * 1 become friend cells and all others become blacklist cells. A full update destroys and rebuilds
 * both grids, while SendGold only refreshes the existing friend cells in place. A blacklist delete
 * click stores the uin, asks for confirmation, and only on confirm asks FriendManager to delete
 * it. Show(true) reloads from FriendManager.instance.listFriend, and Instance is set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FishStructs;
using QWJsonLib;
using Debugger;
using DG.Tweening;
/// <summary>
/// 好友面板
/// </summary>
public class FriendPanel : MonoBehaviour
{
	public GameObject friendListCellPrefab;
	public GameObject blackListCellPrefab;
	private List<FriendInfo> friendList;
	private UILabel _numLabel;
	private UIButton _btnClose;
	private UIButton _btnAddFriend;
	private GameObject _idInputPanel;
	private GameObject _deletePanel;
	public GameObject _friendListGrid;
	public GameObject _blackListGrid;
	private List<GameObject> friendUIList = new List<GameObject>();
	private List<GameObject> blackUIList = new List<GameObject>();
	/// <summary>
	/// Holds the uin from the last blacklist delete click until the confirmation callback sends it.
	/// A second click before confirming overwrites it.
	/// </summary>
	private uint _blacklistCellUin;


	private GameObject _selectedFriend;
	public GameObject SelectedFriend
	{
		get{return _selectedFriend;}
		set{_selectedFriend = value;}
	}


	/// <summary>
	/// 单例
	/// </summary>
	private static FriendPanel _instance;
	public static FriendPanel Instance
	{
		get{return _instance;}
	}
	
	private void Awake ()
	{
		_instance = this;
		_numLabel = transform.Find("FriendNumLabel").GetComponent<UILabel>();
		_btnClose = transform.Find("BtnClose").GetComponent<UIButton>();
		_btnAddFriend = transform.Find("BtnAddFriend").GetComponent<UIButton>();
		_idInputPanel = transform.Find("AddFriendPanel").gameObject; 
		
		// NGUI resolves these delegates by method name, so renaming _close or _showAddFriendPanel
		// silently unhooks the buttons.
		EventDelegate ed1 = new EventDelegate(this, "_close");
		EventDelegate ed3 = new EventDelegate(this, "_showAddFriendPanel");
		_btnClose.onClick.Add(ed1);
		_btnAddFriend.onClick.Add(ed3);
	}
	
	public void updateUI(List<FriendInfo> friendInfoList, FriendActionType action)
	{
		friendList = friendInfoList;
		// The cap is only displayed, never enforced. Count covers blacklist entries too, so 10
		// friends and 2 blacklisted show "(12/50)".
		int maxNum = 50;
		_numLabel.text = "("+friendList.Count+"/"+maxNum+")";

		if(action == FriendActionType.SendGold)
		{
			// SendGold assumes friendUIList has one cell per friend entry, in the same order. If the
			// list has changed length since the last rebuild, the index no
			// longer matches.
			int cellIndex = 0;
			// cellIndex advances only on friend entries. With types [1,2,1], cells 0 and 1 are
			// updated from entries 0 and 2.
			for(int i = 0;i < friendList.Count;i++)
			{
				if(friendList[i].f_type != 1)
					continue;
				Friend f = friendUIList[cellIndex++].GetComponent<Friend>();
				f.updateUI(friendList[i]);
			}
		}
		else 
		{
			// Destroy removes the old cells at the end of the frame, not immediately.
			foreach(Transform t in _friendListGrid.transform)
			{
				Destroy(t.gameObject);
			}
			
			foreach(Transform t in _blackListGrid.transform)
			{
				Destroy(t.gameObject);
			}
			
			friendUIList.Clear();
			for(int i = 0, cnt = friendList.Count; i < cnt; ++i)
			{
				if(friendList[i].f_type == 1)
				{
					GameObject friendCell = NGUITools.AddChild(this.gameObject, friendListCellPrefab) as GameObject;
					friendCell.transform.parent = _friendListGrid.transform;
					// The suffix is the entry index, not the cell count, so names can skip numbers
					// where the other list's entries sit.
					friendCell.name = "FriendListCell"+i;
					friendUIList.Add(friendCell);
					Friend f = friendCell.GetComponent<Friend>();
					f.updateUI(friendList[i]);
				}
				else
				{
					// The loop variable i is shared across iterations, so the closure needs its
					// own copy. friendList is still read when the click happens.
					int index = i;
					GameObject blacklistCell = NGUITools.AddChild(this.gameObject, blackListCellPrefab) as GameObject;
					blacklistCell.transform.parent = _blackListGrid.transform;
					blacklistCell.name = "BlackListCell"+i;
					blackUIList.Add(blacklistCell);
					UILabel nameLabel = blacklistCell.transform.Find("NameLabel").GetComponent<UILabel>();
					nameLabel.text = friendList[i].f_name;
					GameObject btnDelete = blacklistCell.transform.Find("BtnDelete").gameObject;
					GameObject tmp = blacklistCell;
					UIEventListener.Get(btnDelete).onClick = delegate(GameObject g) 
					{
						_delBlacklistCell(friendList[index].f_uin, tmp);
					};
				}
			}
			
		}
		// Both grids are flagged in either branch. UIGrid repositions on its next update rather
		// than immediately.
		repostionGrid();
	}
	/// <summary>
	/// 关闭
	/// </summary>
	private void _close()
	{
		Show(false);
	}
	
	private void _showAddFriendPanel()
	{
		_idInputPanel.SetActive(true);	
	}
	
	private void _toTop()
	{
		// Looks up the scroll view on each call and resets it to its starting position.
		UIScrollView scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}
	
	private IEnumerator _hideMessage()
	{
		yield return new WaitForSeconds(1.5f);
	
	}
	
	/// <summary>
	/// 重新排序
	/// </summary>
	public void repostionGrid()
	{	
		_friendListGrid.GetComponent<UIGrid>().repositionNow = true;
		_blackListGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Opening passes InitShow, which is not SendGold, so opening always takes the full rebuild
	/// path.
	/// </summary>
	public void Show(bool bShow)
	{
		gameObject.GetComponent<ShowAnimation>().Show(bShow);
		if(bShow)
		{
			//若是主大厅进入
			updateUI(FriendManager.instance.listFriend, FriendActionType.InitShow);
			MainApp.Instance.SetHallSubState(HallSubState.HSS_FriendList);
		}
		else
		{
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
			MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
		}
	}
	
	private void _delBlacklistCell(uint uin, GameObject go)
	{
		_blacklistCellUin = uin;
		// Deletion is only requested from the confirm callback. Dismissing the message leaves the
		// entry in place.
		NotifyWindow.instance.showMessage(LanguageMgr.getValue(130159),2,_confirmDelBlacklistCell,false);
	}
	
	private void _confirmDelBlacklistCell()
	{
		FriendManager.instance.reqDelFriend(_blacklistCellUin);
	}
}
