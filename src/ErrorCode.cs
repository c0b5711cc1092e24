/// <summary>
/// errcode of protoAuthorizeResp (109001); 0 is success. The first four follow the order of the
/// close reasons in GameManager.DisConnectType.
/// </summary>
public enum ErrorCode
{
    errAccountFault = 2,
    errAccountNotExist = 3,
    errDupLogin = 4,
    errVersion = 5,
    errIpForbid = 6,
    errFetchCoinFailure = 7,
    errItemOff = 8
}
