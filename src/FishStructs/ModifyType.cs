namespace FishStructs
{
    /// <summary>
    /// UpdateAcctInfoRequest.type; AccountInfoManager reads the reply's type as 4 email and 6 or 7 a
    /// verification code, the email one sent with verifyCodeType 1.
    /// </summary>
    public enum ModifyType
    {
        MODIFY_EMAIL = 4,
        MODIFY_MAIL_VERIFY_CODE = 7,
    }
}
