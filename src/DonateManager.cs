/*
 * Runs the alms exchange with the game server. reqAlmsnRequest shows a wait window and asks for
 * the player's count. The reply handler registered in init stores alms_times and gold_num, then
 * either shows how many grants remain or offers to leave through LeaveGame. showRequest later
 * opens the grant window once from that stored state.
 */
using FishStructs;
using UnityEngine;

/// <summary>
/// 赠送的管理者  当何时返回大厅
/// </summary>
public class DonateManager : Singleton<DonateManager> {

    private uint alms_times;

    private string gold_num;

    /// <summary>
    /// The grant limit; the reply handler and showRequest both compare alms_times against it.
    /// </summary>
    private int MAX_TIMES = 3;

    /// <summary>
    /// 是否显示赠送窗口
    /// </summary>
    public bool showReq = new bool();

    float reqTime = 0;

    protected override void init()
    {
        MessageManager.register(110041, _recSystemAlmsnRespone);
        MessageManager.register(110042, _recSystemReceiveRespone);
    }

    /// <summary>
    /// 返回到服务器的赠送反馈
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recSystemReceiveRespone(int id, byte[] buff)
    {
    }

    /// <summary>
    /// alms_times is the server count minus one: alms 1 gives 0 and shows 3 remaining, and alms 4
    /// gives 3 and goes to the leave prompt. Because the subtraction is unsigned, alms 0 wraps to
    /// uint.MaxValue and also takes the leave branch.
    /// </summary>
    private void _recSystemAlmsnRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        AccountALMSInfoRespone msg = new AccountALMSInfoRespone(buff);
        alms_times = msg.alms - 1;
        gold_num = msg.money + "";


        if (alms_times < MAX_TIMES)
        {
            LackOfCoin.instance.showMessage(LanguageMgr.getValue(150264),
                string.Format(LanguageMgr.getValue(150266), MAX_TIMES - alms_times));
        }
        else
        {
            NotifyWindow.instance.showMessage(
                LanguageMgr.getValue(130006),
                2,
                LeaveGame, false);
        }
    }

    public void LeaveGame()
    {
        WaitWindow.instance.hide();
        SceneManager.instance.reqLeaveGame();
        GameNotify.instance.hideMobileChargeNotify();
        MainApp.Instance.SetGameState(1);
    }

    /// <summary>
    /// 请求赠送
    /// </summary>
    public void reqReceiveRequest()
    {
        AccountALMSRequest msg = new AccountALMSRequest();
        msg.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// 显示赠送页面
    /// </summary>
    public void showRequest()
    {
        // Does nothing unless showReq is set and the count is under the limit; before any reply,
        // alms_times is 0 and gold_num is null. Clearing the flag opens the window only once per
        // setting.
        if (!showReq || alms_times >= MAX_TIMES)
            return;
        DonateWindow.instance.setReceiveAndDes(alms_times + 1, gold_num);
        showReq = false;

    }

    public void reqAlmsnRequest()
    {
        WaitWindow.instance.showWaitWindow(0f, null);
        reqTime = Time.time;
        AccountALMSInfoRequest msg = new AccountALMSInfoRequest();
        msg.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

}
