using UnityEngine;
using FishStructs;

/// <summary>
/// The safe box behind StorageWindow: deposit and withdraw, transfer to another player and the
/// safe-box password.
/// </summary>
public class BankManager : Singleton<BankManager>
{
    // A transfer has no reply of its own; the bank balance notice that follows it completes it.
    private bool _transferring = false;

    protected override void init()
    {
        MessageManager.register(110061, _recAccessBankCoinRespone);
        MessageManager.register(110063, _recModifyBankPassWdRespone);
        MessageManager.register((int)MsgType.ACCOUNT_RESPONE, _recAccount);
    }

    /// <summary>
    /// flag 0 deposits into the safe box, 1 withdraws from it.
    /// </summary>
    public void reqAccessBankCoinRequest(uint coin, int flag, string passwd)
    {
        AccessBankCoinRequest req = new AccessBankCoinRequest();
        req.uin = Global.userInfo.uin;
        req.coin_num = coin;
        req.flag = (uint)flag;
        req.passwd = passwd;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    public void reqGiveBankCoinRequest(uint coin, string target, string passwd)
    {
        GiveBankCoinRequest req = new GiveBankCoinRequest();
        req.uin = Global.userInfo.uin;
        req.coin_num = coin;
        req.target_name = target;
        req.passwd = passwd;
        _transferring = true;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    public void reqModifyBankPassWdRequest(string oldPasswd, string newPasswd)
    {
        ModifyBankPassWdRequest req = new ModifyBankPassWdRequest();
        req.uin = Global.userInfo.uin;
        req.old_passwd = oldPasswd;
        req.new_passwd = newPasswd;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recAccessBankCoinRespone(int id, byte[] buff)
    {
        AccessBankCoinRespone res = new AccessBankCoinRespone(buff);
        Global.userInfo.coin = res.coin;
        Global.userInfo.bank_coin = res.bank_coin;
        HallWindow.Instance.updatePlayerAccountInfo();
        StorageWindow.Instance.setBankGoldLabel(res.coin, res.bank_coin);
    }

    private void _recModifyBankPassWdRespone(int id, byte[] buff)
    {
        ModifyBankPassWdRespone res = new ModifyBankPassWdRespone(buff);
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130233), 1, null, false);
    }

    // HallManager stores the new balance from the same notice.
    private void _recAccount(int id, byte[] buff)
    {
        AccountRespone res = new AccountRespone(buff);
        if (res.type == 2 && _transferring)
        {
            _transferring = false;
            StorageWindow.Instance.TransferRealize((int)res.number);
        }
    }
}
