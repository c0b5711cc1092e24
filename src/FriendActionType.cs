/// <summary>
/// What changed the friend list FriendPanel.updateUI is given.
/// </summary>
public enum FriendActionType
{
    InitShow,
    AddFriend,
    DelFriend,
    SendGold,
}
