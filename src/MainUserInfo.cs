/// <summary>
/// The logged-in player, kept in Global.userInfo. HallManager fills it from LoginRespone; stones
/// come from the hall app and survive a relogin.
/// </summary>
public class MainUserInfo
{
    public string device_id = string.Empty;
    public string account = string.Empty;
    public uint uin;
    public uint source;
    public string nick = string.Empty;
    public uint vip;
    public string email = string.Empty;
    public string phoneNumber = string.Empty;
    public uint money;
    public uint coin;
    public uint ticket;
    public uint stones;
    public uint pkgsize;
    public uint signin;
    public uint bank_coin;
    public double total_recharge;
    public uint newbie_flag;
    public uint trumpet;
}
