/// <summary>
/// Values for MainApp.SetHallSubState. Other callers pass the literals 3, 8, 10, 15, 16, 18, 19,
/// 21 and 25, so the named values keep clear of those; 0 is the hall itself.
/// </summary>
public static class HallSubState
{
    public const int None = 0;
    public const int HALL_SUB_NULL = 0;
    public const int HSS_Main = 0;
    public const int RoomList = 1;
    public const int ChatMsg = 2;
    public const int HSS_FriendList = 4;
    public const int HSS_GiftReceive = 5;
    public const int Mail = 6;
    public const int HSS_SharpGift = 7;
    // The settings window passes 8 itself.
    public const int SETTING = 8;
    public const int CheckInPanel = 9;
    public const int EXCHANGE_PANEL = 11;
    public const int FIRST_RECHARGE = 12;
    public const int Hall_RankList = 13;
    public const int Hall_GetGemProduct = 14;
    public const int Hall_FriendBattle = 17;
    public const int HALL_SUB_UI_SELECTNUM = 20;
}
