/*
 * Defines the shared vocabulary for talking to the native SDK layer: numeric command ids offset
 * from a common base, payment-type codes, and a table that maps each PlatformType value to a store
 * code and a display name. PlatformExtension indexes that table by the enum's integer value, so
 * the enum's member order and the table's row order must stay aligned.
 */
using UnityEngine;

public class Constants
{
	/// <summary>
	/// Every command id below is this base plus a small offset, giving 1000 to 1012;
	/// ExternalInterface.ExternalCall switches on the incoming ones.
	/// </summary>
	private const int CMDID_BASE = 1000;

	/// UCA_XXX (Unity Call Android)
	public const int CMDID_UCA_LOGIN = CMDID_BASE;
	public const int CMDID_UCA_PAY = CMDID_BASE + 1;
	public const int CMDID_UCA_HTTP_LOGIN_FINISHED = CMDID_BASE + 2;
	public const int CMDID_ACU_SDK_LOGIN_FINISH = CMDID_BASE + 3;
	public const int CMDID_ACU_SDK_PAY_FINISH = CMDID_BASE + 4;
	public const int CMDID_ACU_NOTIFY_PAY_CHECKED_OVER = CMDID_BASE + 5;
    public const int CMDID_UCA_GET_PRODUCT = CMDID_BASE + 6;
    public const int CMDID_ACU_GET_PRODUCTS_FINISH = CMDID_BASE + 7;
	public const int CMDID_UCT_SHARE_APPLICATION = CMDID_BASE + 8;
	public const int CMDID_UCA_LOGOUT = CMDID_BASE + 9;
	public const int CMDID_UCA_INVENTORY_CHECKING_FOR_GOOGLE = CMDID_BASE + 10;
	public const int CMDID_ACU_CLIENT_LOGIN = CMDID_BASE + 11;
	public const int CMDID_ACU_CLIENT_LOGOUT = CMDID_BASE + 12;
}

public struct PayType
{
    public const string KEY_FOR_PAY_TYPE = "pay_type";

    public const string PAY_TYPE_CHINA_MM = "pt_china_mm";
    public const string PAY_TYPE_CHINA_UNICOM = "pt_china_unicom";
    public const string PAY_TYPE_CHINA_TELECOM = "pt_china_teltcom";
    public const string PAY_TYPE_ANZHI = "pt_anzhi";
    public const string PAY_TYPE_ALIPAY = "pt_alipay";  
    public const string PAY_TYPE_UNKNOWN = "pt_unknow";

    /// <summary>
    /// Returns true only for the three carrier codes checked here; a null or unknown type compares
    /// unequal and returns false.
    /// </summary>
    public static bool IsSFPayType(string type)
    {
        return PAY_TYPE_CHINA_MM.Equals(type) || PAY_TYPE_CHINA_TELECOM.Equals(type) || PAY_TYPE_CHINA_UNICOM.Equals(type);
    }
}


internal static class PlatformExtension
{
    /// <summary>
    /// Column indexes into platformArray: column 0 holds the code string, column 1 the display
    /// name.
    /// </summary>
    private static int mIndexPlatformCode = 0;
    private static int mIndexPlatformName = 1;
    /// <summary>
    /// 平台的名字
    /// 是游戏内部定义的 SDK名字。来自接入文档中的 sdk名字定义以及 PlatformType平台定义
    /// </summary>
    private static string[,] platformArray = {
		{"undefine","未知"},
		{"pf_google","谷歌应用商店"},
		{"pf_google_mainland","谷歌应用商店（大陆）"},
		{"pf_baidu","百度应用"},
        {"pf_baidu_youguo","百度应用（游果）"},
        {"pf_91_game","91手机助手"},
        {"pf_android_mk","谷歌应用商店"},
        {"pf_qihoo_360","360手机助手"},
        {"pf_tencent","腾讯手机助手"},
        {"pf_china_mm","中国移动MM"},
        {"pf_mmy","木蚂蚁"},
        {"pf_anzhi","安智市场"},
        {"pf_yingyh","应用汇"},
        {"pf_jifeng","机锋"},
        {"pf_meizu","魅族"},
        {"pf_dangle","当乐"},
        {"pf_pp","pp助手"},
        {"pf_vivo","OPPO"},
        {"pf_oppo","OPPO"},
        {"pf_yiyh","易用汇"},
        {"pf_wandoujia","豌豆荚"},
	 };

    /// <summary>
    /// 归一化平台
    /// 平台代码从 1 开始，0 留给 undefined
    /// </summary>
    /// <returns></returns>
    public static string NormalizePlatform(this PlatformType platform)
    {
        // The enum value is used directly as the row index, so a value at or beyond the row count
        // throws IndexOutOfRangeException; for example, value 1 yields "pf_google".
        int pf = (int)(platform);
        return platformArray[pf, PlatformExtension.mIndexPlatformCode];
    }

    public static string NomalizePlatformName(this PlatformType platform)
    {
        int pf = (int)(platform);
        return platformArray[pf, PlatformExtension.mIndexPlatformName];
    }

    public static int NomalizePlatformId(this PlatformType platform)
    {
        return ((int)platform);
    }

    /// <summary>
    /// Works in reverse of NormalizePlatform: it scans column 0 in row order and returns the first
    /// matching row index as the enum, so a null or unknown name falls through to
    /// PLATFORM_UNDEFINE.
    /// </summary>
    public static PlatformType ParsePlatformTypeFromName(string name)
    {
        int length = platformArray.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            if (platformArray[i, 0].Equals(name))
            {
                return (PlatformType)(i);
            }
        }
        return PlatformType.PLATFORM_UNDEFINE;
    }
}
