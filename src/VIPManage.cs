/*
 * Handles the VIP fishing-reward query. reqFishReward sends the player's uin to the game server,
 * and the reply handler registered in init stores the ticket count and chooses which hall screen
 * to show.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Security.Cryptography;

public class VipManage : Singleton<VipManage>
{
    public uint ticketNum = 0;
    protected override void init()
    {
        MessageManager.register(110314, _recFishReward);
    }
    void _recFishReward(int id, byte[] buff)
    {
        FishStructs.QueryVipFishRewardRespone fishReward = new FishStructs.QueryVipFishRewardRespone(buff);
        this.ticketNum = fishReward.ticket;
        // The order sets priority: a positive ticket count with the VIP switch on shows the VIP
        // notice, otherwise the activity switch shows activities, and failing both the room list
        // is shown.
        if (this.ticketNum > 0  && Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.VIP_BUTTON))
        {
            HallController.Instance.ChangeWindow(HallSunWin.VipNoticeWindow);
        }
        else if (Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ACTIVIRY_BUTTON))
        {
            HallController.Instance.ChangeWindow(HallSunWin.Activity);
        }
        else
        {
            HallWindow.Instance.ShowRoomList();
        }
    }
    public void reqFishReward()
    {
        FishStructs.QueryVipFishRewardRequest vipReward = new FishStructs.QueryVipFishRewardRequest();
        vipReward.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(vipReward, SEVER_TYPE.GAME_SERVER);
    }
}
