/// <summary>
/// Ids of the replies GameManager handles around login.
/// </summary>
public enum ProtoCode
{
    CLOSE_CLIENT_ERROR_RESP = 9999,
    RALRANOR_AUTHORIZE_RESP = 109001,
    CLIENT_CONTROL_RESP = 110089,
    FUNCTION_RESPONE = 110348
}
