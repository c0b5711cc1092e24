/// <summary>
/// Distribution platforms. PlatformExtension uses the value as the row of its name table, so the
/// order follows that table.
/// </summary>
public enum PlatformType
{
    PLATFORM_UNDEFINE = 0,
    PLATFORM_GOOGLE,
    PLATFORM_GOOGLE_MAINLAND,
    PLATFORM_BAIDU,
    PLATFORM_BAIDU_YOUGUO,
    PLATFORM_91_GAME,
    PLATFORM_ANDROID_MK,
    PLATFORM_QIHOO_360,
    PLATFORM_TENCENT,
    PLATFORM_CHINA_MM,
    PLATFORM_MMY,
    PLATFORM_ANZHI,
    PLATFORM_YINGYH,
    PLATFORM_JIFENG,
    PLATFORM_MEIZU,
    PLATFORM_DANGLE,
    PLATFORM_PP,
    PLATFORM_VIVO,
    PLATFORM_OPPO,
    PLATFORM_YIYH,
    PLATFORM_WANDOUJIA,
    SMS,
}
