/// <summary>
/// UpdateAcctInfoRequest.type; AccountInfoManager reads the reply's type as 2 password, 3 phone,
/// 5 portrait and 6 or 7 a verification code, the phone one sent with verifyCodeType 0.
/// </summary>
public enum AccountType
{
    Account_Passwd = 2,
    Account_Phone = 3,
    Account_Portrait = 5,
    Account_Phone_Verify = 6,
}
