using UnityEngine;
using System.Collections.Generic;
using FishStructs;

/// <summary>
/// Rankings of the athletic rooms and of the culture activities, and the rank reward.
/// </summary>
public class AthleticManager : Singleton<AthleticManager>
{
    public delegate void OnGetRankListEvent(int type, List<NewRankInfoVip> rankList, int playerRank, long playerScore, int isRewardAccepted);
    public event OnGetRankListEvent OnGetRankList;

    public delegate void OnGetActivitRankListEvent(List<NewRankInfoVip> rankList, int playerRank, long playerScore);
    public event OnGetActivitRankListEvent OnGetActivitRankList;

    // The rank reply does not name its room, so the room of the last request decides who gets it;
    // the reward is claimed for that room as well.
    private int _roomId;

    protected override void init()
    {
        MessageManager.register(110099, _recArenaRankRespone);
        MessageManager.register(110093, _recArenaRewardRespone);
    }

    /// <summary>
    /// roomId is an athletic room or a CULTURE_ACTIVITY_ID; dateFlag comes back in the reply as
    /// the type of the list.
    /// </summary>
    public void reqAthleticRank(int roomId, int dateFlag)
    {
        _roomId = roomId;
        ArenaRankRequestNew req = new ArenaRankRequestNew();
        req.uin = Global.userInfo.uin;
        req.room_id = (uint)roomId;
        req.date_flag = (uint)dateFlag;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recArenaRankRespone(int id, byte[] buff)
    {
        ArenaRankResponeNew res = new ArenaRankResponeNew(buff);
        if (_roomId == (int)EntityDef.CULTURE_ACTIVITY_ID.CULTURE_ACTIVITY_ID_SPRINGFES)
        {
            if (OnGetActivitRankList != null)
            {
                OnGetActivitRankList(res.rank_list, res.rank, res.score);
            }
        }
        else if (OnGetRankList != null)
        {
            // reward_flag 2 is a reward already taken; 0 and 1 leave the claim button usable.
            OnGetRankList((int)res.date_flag, res.rank_list, res.rank, res.score, res.reward_flag == 2 ? 1 : 0);
        }
    }

    public void reqAcceptReward()
    {
        ArenaRewardRequest req = new ArenaRewardRequest();
        req.uin = Global.userInfo.uin;
        req.room_id = (uint)_roomId;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recArenaRewardRespone(int id, byte[] buff)
    {
        ArenaRewardRespone res = new ArenaRewardRespone(buff);
        AthleticPanel.instance.showRewardWin((int)res.reward_id);
    }
}
