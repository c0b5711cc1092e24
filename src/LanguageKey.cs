/// <summary>
/// Named tDictLanguage keys for the match windows, in a block of their own after the numeric keys
/// the other windows pass.
/// </summary>
public static class LanguageKey
{
    public const int JOY_WIN = 160001;
    public const int JOY_MIDDLE = 160002;
    public const int JOY_COST_HINT = 160003;
    public const int JOY_LITTLE_TICKET_NOTIFY = 160004;
    public const int JOY_MATCH_MIDDLE = 160005;
    public const int JOY_MATCH_SIGN = 160006;
    public const int JOY_PLAYING_TIME = 160007;
    public const int JOY_SIGNUP_ERROR_0 = 160010;
    public const int JOY_SIGNUP_ERROR_1 = 160011;
    public const int JOY_SIGNUP_ERROR_2 = 160012;
    public const int JOY_SIGNUP_ERROR_3 = 160013;
    public const int JOY_SIGNUP_ERROR_4 = 160014;
    public const int JOY_SIGNUP_ERROR_5 = 160015;
    public const int JOY_SIGNUP_ERROR_6 = 160016;
    public const int JOY_SIGNUP_ERROR_7 = 160017;
    public const int JOY_SIGNUP_ERROR_8 = 160018;
    public const int PVP_SIGNUP_GOLD_NOTIFY = 160020;
    public const int PVP_STATUS_WARNNING = 160021;
    public const int DIAMOND_NOT_ENOUGH = 160030;
    public const int Notify_BindingSuccess = 160031;
}
