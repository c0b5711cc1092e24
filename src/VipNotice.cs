/*
 * Shows a VIP marker over a seat. vipPointList is indexed by seat id. setVipNotice, when the
 * VIP_BUTTON flag is on, writes the level into that seat's marker and starts its VipNoticeBehavior
 * with 3 seconds, adding the component once if it is missing. hideArrow hides the local player's
 * marker, and init hides every marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipNotice : MonoBehaviour
{
    private static VipNotice instance;

    public static VipNotice Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public List<GameObject> vipPointList = new List<GameObject> ();

    private GameObject arrow;
    float seconds = 3f;
    public void setVipNotice(int seatId, int vipLevel)
    {
        if (!Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.VIP_BUTTON))
        {
            return;
        }

        // seatId must be a valid index into vipPointList; a null slot is skipped.
        arrow = vipPointList[seatId];
        if (arrow == null)
        {
            return;
        }

        VipNoticeBehavior vnb = arrow.GetComponent<VipNoticeBehavior>();
        if (vnb == null)
        {
            vnb = arrow.AddComponent<VipNoticeBehavior>();
        }
        arrow.transform.Find("Frame/Dist VIP/Vipnumber").GetComponent<UILabel>().text = vipLevel + "";

        vnb.init(seconds);
    }

    public void hideArrow()
    {
        // The marker index is SceneManager's mySeat, so it must be within the list.
        GameObject ob = vipPointList[Singleton<SceneManager>.instance.mySeat];
        ob.SetActive(false);
    }
	
    public void init()
    {
        for (int i = 0; i < vipPointList.Count; i++)
        {
            GameObject ob = vipPointList[i];
            if (ob.activeInHierarchy)
            {
                ob.SetActive(false);
            }
        }
    }
}
