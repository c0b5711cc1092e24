/// <summary>
/// Named tDictLanguage keys for the match windows, in a block of their own after the numeric keys
/// the other windows pass.
/// </summary>
public static class LanguageKey
{
    public const int JOY_WIN = 161001;
    public const int JOY_MIDDLE = 161002;
    public const int JOY_COST_HINT = 161003;
    public const int JOY_LITTLE_TICKET_NOTIFY = 161004;
    public const int JOY_MATCH_MIDDLE = 161005;
    public const int JOY_MATCH_SIGN = 161006;
    public const int JOY_PLAYING_TIME = 161007;
    public const int JOY_SIGNUP_ERROR_0 = 161010;
    public const int JOY_SIGNUP_ERROR_1 = 161011;
    public const int JOY_SIGNUP_ERROR_2 = 161012;
    public const int JOY_SIGNUP_ERROR_3 = 161013;
    public const int JOY_SIGNUP_ERROR_4 = 161014;
    public const int JOY_SIGNUP_ERROR_5 = 161015;
    public const int JOY_SIGNUP_ERROR_6 = 161016;
    public const int JOY_SIGNUP_ERROR_7 = 161017;
    public const int JOY_SIGNUP_ERROR_8 = 161018;
    public const int PVP_SIGNUP_GOLD_NOTIFY = 161020;
    public const int PVP_STATUS_WARNNING = 161021;
    public const int DIAMOND_NOT_ENOUGH = 161030;
    public const int Notify_BindingSuccess = 161031;
}
