/*
 * Requests the gold and ticket leaderboards from the game server and turns each reply into a list
 * of NewRankInfoVip records. Replies arrive through the handlers registered in init. Each handler
 * rebuilds its own list from scratch, then raises the matching event with that list and the
 * player's own rank taken from the reply.
 */
using UnityEngine;
using System.Collections.Generic;


public class RankManager : Singleton<RankManager>
{
    List<FishStructs.NewRankInfoVip> goldRankList = new List<FishStructs.NewRankInfoVip>();
    List<FishStructs.NewRankInfoVip> ticketRankList = new List<FishStructs.NewRankInfoVip>();

    public delegate void OnGoldRankChangedDelegate(List<FishStructs.NewRankInfoVip> list, int rank);
    public event OnGoldRankChangedDelegate OnGoldRankChanged;

    public delegate void OnTicketRankChangedDelegate(List<FishStructs.NewRankInfoVip> list, int rank);
    public event OnTicketRankChangedDelegate OnTicketRankChanged;

    public RankManager()
    {
    }


    protected override void init()
    {
        // 110081 and 110082 are the coin and ticket rank replies; without this registration their
        // replies reach no handler here.
        MessageManager.register(110081, _recCoinRankRespone);
        MessageManager.register(110082, _recTicketRankRespone);
    }

    public void reqCoinRankRequest()
    {
        FishStructs.CoinRankRequest req = new FishStructs.CoinRankRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

     void _recCoinRankRespone(int id, byte[] buff)
     {
         // Clearing first means the list holds only the latest reply; subscribers get this same
         // list instance, so its contents change on the next reply.
         goldRankList.Clear();
         FishStructs.CoinRankRespone msg = new FishStructs.CoinRankRespone(buff);
         for (int i = 0; i < msg.rank_list.Count; ++i)
         {
             FishStructs.NewRankInfoVip rankData = new FishStructs.NewRankInfoVip();
             rankData.nick = msg.rank_list[i].nick;
             rankData.rank = (int)msg.rank_list[i].rank;
             rankData.score = msg.rank_list[i].score;
             // vip is always set to 0, whatever the reply holds.
             rankData.vip = 0;
             goldRankList.Add(rankData);
         }

         OnGoldRankChanged(goldRankList, (int)msg.rank);
     }

     public void reqTicketRankRequest()
     {
         FishStructs.TicketRankRequest req = new FishStructs.TicketRankRequest();
         req.uin = Global.userInfo.uin;
         NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
     }

     void _recTicketRankRespone(int id, byte[] buff)
     {
         // Mirrors the gold handler for the ticket list.
         ticketRankList.Clear();
         FishStructs.TicketRankRespone msg = new FishStructs.TicketRankRespone(buff);
         for (int i = 0; i < msg.rank_list.Count; ++i)
         {
             FishStructs.NewRankInfoVip rankData = new FishStructs.NewRankInfoVip();
             rankData.nick = msg.rank_list[i].nick;
             rankData.rank = (int)msg.rank_list[i].rank;
             rankData.score = msg.rank_list[i].score;
             rankData.vip = 0;
             ticketRankList.Add(rankData);
         }
         OnTicketRankChanged(ticketRankList, (int) msg.rank);
     }

}
