/// <summary>
/// Keeps real-name verification data (status, ID number and name) and exchanges it with the game
/// server. init registers handlers for three message ids and the login event, and release removes
/// exactly those registrations. Each req method builds a request carrying Global.userInfo.uin and
/// sends it to the game server. The matching handler parses the reply, writes into the module
/// fetched from DataCenter and drives the UI. A status reply opens AccountInfoPanel, a submit reply
/// reports success or an error, and a flag reply calls AccountInfoManager.show(false).
/// </summary>
public class DataAccountInfo : DataModule
{
    public const int SET = 0;
    public const int VERIFIED = 1;
    public const int VERIFYING = 2;
    public const int VERIFIED_FAILD = 3;

    /// <summary>
    /// Written from the status field of query and submit replies.
    /// </summary>
    public int authenticationStatus;
    public string idCard = string.Empty;
    public string name = string.Empty;
    public override bool init()
    {
        MessageManager.register(110350, _recAuthenticationStatusRespone);
        MessageManager.register(110351, _recAuthenticationActionRespone);
        MessageManager.register(110352, _recAuthenticationFlagRespone);
        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin);
        return true;
    }

    private void onLogin(int id, object parm)
    {
    }
    public override void release()
    {
        MessageManager.unregister(110350, _recAuthenticationStatusRespone);
        MessageManager.unregister(110351, _recAuthenticationActionRespone);
        MessageManager.unregister(110352, _recAuthenticationFlagRespone);

        EventSystem.unregEvent((int)Global.GameEvent.LOGIN, onLogin);
    }
    public override void clear()
    {
    }

    //实名验证相关

    public void reqAuthenticationStatusRequest()
    {
        FishStructs.protoQueryIdInfoRequest pqiir = new FishStructs.protoQueryIdInfoRequest();
        pqiir.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(pqiir, SEVER_TYPE.GAME_SERVER);
    }
    private void _recAuthenticationStatusRespone(int id, byte[] buff)
    {
        FishStructs.protoQueryIdInfoRespone qiir = new FishStructs.protoQueryIdInfoRespone(buff);

		
        DataAccountInfo dai = DataCenter.getModule<DataAccountInfo>();
        // Fields go into the DataCenter module, which reqAuthenticationActionRequest later reads
        // when submitting.
        dai.authenticationStatus = (int)qiir.status;
        dai.idCard = qiir.idNo;
        dai.name = qiir.name;
		
		
				
        // Each status reply opens the account panel, right after the fields above are stored.
        AccountInfoPanel.instance.Show(true);
		
    }
	
    public void reqAuthenticationActionRequest()
    {
        FishStructs.protoSubmitIdInfoRequest psir = new FishStructs.protoSubmitIdInfoRequest();
        // idCard and name are read from the DataCenter module, so the caller must store the
        // entered values there before calling this.
        DataAccountInfo dai = DataCenter.getModule<DataAccountInfo>();
        psir.uin = Global.userInfo.uin;
        psir.idNo = dai.idCard;
        psir.name = dai.name;
        NetManager.Instance.sendMessage(psir, SEVER_TYPE.GAME_SERVER);
    }
    private void _recAuthenticationActionRespone(int id, byte[] buff)
    {
        FishStructs.protoSubmitIdInfoRespone sir = new FishStructs.protoSubmitIdInfoRespone(buff);
        // Result 0 stores the new status, refreshes the verification widget and shows message
        // 150027 with a callback that closes the panel. Results 1, 2 and 3 only show their own
        // messages, and any other result shows nothing.
        switch (sir.result)
        {
            case 0:
                DataAccountInfo dai = DataCenter.getModule<DataAccountInfo>();
                dai.authenticationStatus = (int)sir.status;
                RealNameAuthenticationWidget.instance.updateRealNameAuthenticationWidget();
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(150027), 1, closePanel, false);
                break;
            case 1:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(150028), 1);
                break;
            case 2:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(150029), 1);
                break;
            case 3:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(150031), 1);
                break;
        }
    }

    private void closePanel()
    {
        AccountInfoPanel.instance.Show(false);
    }
	
	
    //闪烁相关
    public void reqAuthenticationFlagRequest()
    {
        FishStructs.protoLimitIdInfoRequest pliir = new FishStructs.protoLimitIdInfoRequest();
        pliir.uin = Global.userInfo.uin;
        pliir.channel = Global.channel;
        // source and verCode are cast to uint to fit the request's fields.
        pliir.source = (uint)Global.source;
        pliir.version = (uint)Global.verCode;
        NetManager.Instance.sendMessage(pliir, SEVER_TYPE.GAME_SERVER);
    }

    private void _recAuthenticationFlagRespone(int id, byte[] buff)
    {
        FishStructs.protoLimitIdInfoRespone liir = new FishStructs.protoLimitIdInfoRespone(buff);
		
        // The manager's show is called with false on every flag reply.
        Singleton<AccountInfoManager>.instance.show(false);
		
    }
}
