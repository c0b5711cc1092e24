/*
 * Drives password recovery by phone number and verification code against the game server.
 * reqVerifyPhoneNum and reqResetPwd reconnect to the server, store the phone, or the password and
 * code, and set type to 1 or 2. reqVerify and reqReset then build requests from those stored
 * values, so they only carry meaningful data after the matching store call. Old and new response
 * message ids share handlers that hide the wait window and pass the result to PassWdGetWindow.
 */
using UnityEngine;

public class PassWdGetManager : MonoBehaviour
{

    private string phone = string.Empty;

    private string psw = string.Empty;

    private string code = string.Empty;

    public int type;
    #region Function

    private static PassWdGetManager s_instance = null;

    void Start()
    {
        // instance stays null until this component's Start runs, and it points at the most
        // recently started component.
        s_instance = this;
        MessageManager.register((int)MsgType.FIND_PASSWD_VERIFY_CODE_RESPONE, _recVerifyRespone);
        MessageManager.register((int)MsgType.FIND_PASSWD_VERIFY_CODE_NEW_RESPONE, _recVerifyNewRespone);
        MessageManager.register((int)MsgType.RESET_PASSWD_RESPONE, _recResetPasswdRespone);
        MessageManager.register((int)MsgType.RESET_PASSWD_NEW_RESPONE, _recResetPasswdNewRespone);
    }

    public static PassWdGetManager instance
    {
        get
        {
            return s_instance;
        }
    }

    public void reqResetPwd(string passwd, string verify_code)
    {
        // Shows a 5-second wait window that the reset response handlers hide.
        WaitWindow.instance.showWaitWindow(5f, null);
        this.connectServer();
        psw = passwd;
        code = verify_code;
        // type is 2 for the reset path and 1 for the verify path.
        this.type = 2;
    }

    public void reqReset()
    {
        FishStructs.ResetPasswdNewRequest reqCs = new FishStructs.ResetPasswdNewRequest();
        // The phone number is read from the window here, not from the stored phone field.
        reqCs.msisdn = PassWdGetWindow.instance.phoneNum.value;
        reqCs.new_passwd = psw;
        reqCs.verify_code = code;
        reqCs.channel = Global.channel;
        reqCs.source = (uint)Global.source;
        NetManager.Instance.sendMessage(reqCs, SEVER_TYPE.GAME_SERVER);
    }
    public void reqVerifyPhoneNum(string phone_num)
    {
        this.connectServer();
        this.phone = phone_num;
        type = 1;
        PassWdGetWindow.instance.setCountDown();
    }

    public void reqVerify()
    {

        FishStructs.FindPasswdVerifyCodeNewRequest reqCs = new FishStructs.FindPasswdVerifyCodeNewRequest();
        reqCs.channel = Global.channel;
        reqCs.source = (uint)Global.source;
        reqCs.msisdn = phone;
        NetManager.Instance.sendMessage(reqCs, SEVER_TYPE.GAME_SERVER);
    }

    public void _recVerifyNewRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.FindPasswdVerifyCodeRespone res = new FishStructs.FindPasswdVerifyCodeRespone(buff);
        // Both verify handlers forward the result to the same window method.
        PassWdGetWindow.instance.verfyBindPhoneNum(res.result);
    }

    private void _recVerifyRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.FindPasswdVerifyCodeRespone res = new FishStructs.FindPasswdVerifyCodeRespone(buff);
        PassWdGetWindow.instance.verfyBindPhoneNum(res.result);
    }

    private void _recResetPasswdRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.ResetPasswdRespone res = new FishStructs.ResetPasswdRespone(buff);
        PassWdGetWindow.instance.resetAndLogin(res.result);
    }

    private void _recResetPasswdNewRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.ResetPasswdNewRespone res = new FishStructs.ResetPasswdNewRespone(buff);
        PassWdGetWindow.instance.resetAndLogin(res.result);
    }

    private void connectServer()
    {
        // Any existing game server connection is dropped before reconnecting, so each request
        // starts on a new connection.
        disConnect();
        NetManager.Instance.connect(Singleton<CSeverConfig>.instance.getGameServer(), CSeverConfig.getServerPort("GAME_PORTS", Global.gamePortList), SEVER_TYPE.GAME_SERVER, false);
    }

    public void disConnect()
    {
        NetManager.Instance.DisConnect(SEVER_TYPE.GAME_SERVER);
    }

    #endregion
}
