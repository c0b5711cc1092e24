/*
 * Turns a task's type into the hall action that lets the player work on it. Fishing tasks
 * quick-enter a room, and most other types switch the hall window. Arena tasks are gated by a
 * feature switch, and recharge opens the shop or requests its list. INTO_ROOM and any unlisted
 * type do nothing.
 */
using UnityEngine;

public class TaskClickEvent : MonoBehaviour
{
    public static TaskClickEvent instance;

    void Awake()
    {
        // Each Awake overwrites the static, and DailyTaskCell checks it for null before use.
        instance = this;
    }

	public void onEvent(TaskType eventId)
	{
		switch (eventId)
		{
			case TaskType.HIT_FISH://捕获XX条鱼
			case TaskType.HIT_FISH_GAME_ROOM://捕获主题鱼
			case TaskType.HIT_FISH_NUM://击打累积XX子弹
			case TaskType.HIT_FISH_COIN://捕获金币鱼
                Singleton<RoomManager>.instance._reqFastEnterRoom();

				break;
			case TaskType.INTO_ROOM://进入房间
				break;
			case TaskType.SIGN_IN://签到一次
                HallController.Instance.ChangeWindow(HallSunWin.CheckIn);
				break;
			case TaskType.SHARP_TIME://救济金一次
                HallController.Instance.ChangeWindow(HallSunWin.SharpTime);
				break;
			case TaskType.JOIN_COMPET_NUM://竞技场
			case TaskType.JOIN_TALENT_NUM://天梯赛
                // When the switch is off, a notice is shown instead of moving to the PK window.
                if (Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ATHLETICS_BUTTON_NEW))
                {
                    HallController.Instance.NowWin = HallSunWin.PK;
                }
                else
                {
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(150066), NotifyType.confirm, null,false);
                }
				break;
			case TaskType.RECHARGE_NUM://打开充值界面
                recharge();
				break;
			case TaskType.ONLINE_TIME://在线时长
                HallController.Instance.ChangeWindow(HallSunWin.Room);
				break;
			default:
				break;
		}
	}

    private void recharge()
    {
        // A loaded shop list opens the shop at once; otherwise this branch only sends the list
        // request.
        if (Singleton<ShopManager>.instance.shopInfoList.Count > 0)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Shop);
        }
        else
        {
            Singleton<ShopManager>.instance.reqShopList(ShopListRequestType.Shop);
        }
    }
}
