using FishStructs;

/// <summary>
/// The requests whose replies JoyManager's _recJoyInfo, _recJoySignup and _recJoyRank read.
/// </summary>
public partial class JoyManager
{
    public void requestJoyInfo(uint roomId)
    {
        TalentLookRequest request = new TalentLookRequest();
        request.uin = Global.userInfo.uin;
        request.roomId = roomId;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Signs up for the schedule the last info reply named.
    /// </summary>
    public void requestJoySignup(uint roomId)
    {
        TalentSignupRequest request = new TalentSignupRequest();
        request.scheduleId = scheduleId;
        request.roomId = roomId;
        request.uin = Global.userInfo.uin;
        request.nick = Global.userInfo.nick;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Asks for the rank of the match the player is signed up for, so it must be sent before the
    /// sign-up state is cleared.
    /// </summary>
    public void requestJoyRank()
    {
        TalentRankRequest request = new TalentRankRequest();
        request.scheduleId = signScheduleId;
        request.roomId = roomId;
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }
}
