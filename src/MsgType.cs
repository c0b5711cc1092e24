/// <summary>
/// Ids of the hall, mail, gift and password replies: each is the protocol_id of the FishStructs
/// reply its handler parses.
/// </summary>
public enum MsgType
{
    LOGIN_RESPONE = 110000,
    ACCOUNT_RESPONE = 110011,
    FIND_PASSWD_VERIFY_CODE_RESPONE = 110043,
    RESET_PASSWD_RESPONE = 110044,
    SHARP_TIME_RESPONE = 110046,
    RECEIVE_SHARP_TIME_GITF_RESPONE = 110047,
    USER_CURRENCY_RESPONE = 110084,
    NEW_MAIL_RESPONE = 110094,
    READ_NEW_MAIL_RESPONE = 110095,
    RECEIVE_MAIL_REWARD_RESPONE = 110096,
    NEW_MAIL_LIST_RESPONE = 110097,
    // Reply to FindPasswdVerifyCodeNewRequest (10307); it has the same layout as 110043.
    FIND_PASSWD_VERIFY_CODE_NEW_RESPONE = 110307,
    RESET_PASSWD_NEW_RESPONE = 110308,
    ERROR_CODE = 190000
}
