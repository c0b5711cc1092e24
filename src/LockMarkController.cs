/*
 * Tracks which seats have locked onto each fish and moves numbered mark objects, children of this
 * controller, onto the fish's GameObject. LockFish puts the seat at the end of the fish's list.
 * SetTargetShow then attaches every listed mark to the fish, hides all but the newest and records
 * the newest in lockedFish. LockFishCancel and LockedFishDead move marks back under this
 * transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 玩家鱼类锁定标记
/// </summary>
public class LockMarkController : MonoBehaviour {
	/// <summary>
	/// lockfishmap keeps each fish's seat values in lock order, with the newest last. lockedFish
	/// holds the mark that is currently shown.
	/// </summary>
	Dictionary<FishObject,ArrayList>	lockfishmap;
	Dictionary<FishObject,GameObject>	lockedFish;
	
	private static LockMarkController instance = null;
	public static LockMarkController Instance {
		get{return instance;}
	}
	
	void Awake () {
		instance = this;
		lockfishmap = new Dictionary<FishObject, ArrayList>();
		lockedFish = new Dictionary<FishObject, GameObject>();
	}
	
	/// <summary>
	/// Locks the fish.  锁定鱼
	/// </summary>
	/// <param name="fishobj">Fishobj.</param>
	/// <param name="iseat">Iseat.</param>
	public void LockFish(FishObject fishobj,int iseat){
		ArrayList l = GetLockGroup(fishobj);
		// Seats are stored as 6 - iseat, and that value also names the mark child. For example,
		// seat 2 is stored as 4 and uses child "4".
		iseat = 6 - iseat;
		// Removing before adding moves a repeat lock to the end instead of duplicating it.
		if(l.Contains(iseat))
		{
			l.Remove(iseat);
		}
		l.Add(iseat);
		
		SetTargetShow(fishobj,iseat);
	}
	
	/// <summary>
	/// Locks the fish cancel.  取消锁定
	/// </summary>
	public void LockFishCancel(int iseat){
		// Stops after the first fish whose list holds the seat value.
		List<FishObject> keys = new List<FishObject>(lockfishmap.Keys);
		for(int i=keys.Count,k=0;k<i;k++){
			ArrayList l = lockfishmap[keys[k]];
			if(l.Contains(iseat)){
				l.Remove(iseat);
				LockedFishDead(keys[k]);
				keys[k].Lock = false;
				print(">>>>>>>   LockedFishDead        >>>>>>>>>>");
				break;
			}
		}
	}
	
	/// <summary>
	/// Fish coolision.
    /// 鱼死亡：玩家退出时、目标死亡时、多次锁定时
	/// </summary>
	/// <param name="fishobj">Fishobj.</param>
	public void LockedFishDead(FishObject fishobj){
		// The indexer throws KeyNotFoundException for a fish that never had a mark shown.
		GameObject obj = lockedFish[fishobj];
		obj.transform.parent = transform;
		print(">>>>>>>>>>>>>>>>>>>.  ");
	}
	
	private ArrayList GetLockGroup(FishObject fishobj)
	{
		if(lockfishmap.ContainsKey(fishobj))
		{
			return lockfishmap[fishobj];
		}
		
		ArrayList l = new ArrayList();
		lockfishmap.Add(fishobj,l);
		return l;
	}
	
	private void SetTargetShow(FishObject fishobj,int iseat){
		GameObject obj = fishobj.FishObj;
		ArrayList l = GetLockGroup(fishobj);
		int len = l.Count;
		if (len > 1) {
			// Every mark except the newest is moved onto the fish, numbered and hidden.
			for (int i = 0; i < len-1; i++) {
				GameObject tmp = transform.Find(l[i].ToString()).gameObject;
				tmp.transform.parent = obj.transform;
				LockFishMark mark = tmp.GetComponent<LockFishMark>();
				mark.SetTargetMark((int)l[i]);
				tmp.SetActive(false);
			}
		}
		if (len == 0) {
			return;
		}
		GameObject m = transform.Find(iseat.ToString()).gameObject;
		m.transform.parent = obj.transform;
		m.transform.localPosition = Vector3.zero;
		
		m.SetActive(true);
		LockFishMark m1 = m.GetComponent<LockFishMark>();
		// The shown mark displays the number of the newest entry, which equals iseat.
		m1.SetTargetMark((int)l[len-1]);
		// The newest mark replaces any entry this fish already has.
		lockedFish[fishobj] = m;
	}
}
