/*
 * Watches the game-server link by sending a heartbeat about once a second and timing the silence
 * since the newest echoed timestamp. Update runs a small state machine on status. NORMAL moves to
 * WARN after 4.1 seconds of silence. WARN returns to NORMAL when a fresh reply arrives, or moves
 * to ERROR after 18 seconds, which leaves the game and disconnects. showDelayWarn turns monitoring
 * on and off; while it is off, status is NOUSE and Update does nothing. onRecv, registered in
 * init, advances _lastRecvTime, the value all of Update's checks depend on.
 */
using UnityEngine;

public class ClientHeartBeat : Singleton<ClientHeartBeat>
{
    private bool _showDelay;
    private bool _isDelay;

    /// <summary>
    /// Tick count (100 ns units) of the newest timestamp echoed back by the server; Update measures
    /// silence from it.
    /// </summary>
    private long _lastRecvTime;
    private float _sendTime;

    private const float MAX_WARN_TIME = 4.1f;
    private const float MAX_ERROR_TIME = 18.0f;
    private const float PER_SEND_TIME = 1f;

    private NET_TIMEOUT _status;
    private int _index = 0;

    /// <summary>
    /// Round-trip time in seconds of the last accepted reply, written by onRecv.
    /// </summary>
    public float costTime = 0;

    public NET_TIMEOUT status
    {
        get { return _status; }
        // The setter has side effects: WARN pauses auto-firing and shows a notice, and NORMAL
        // resumes auto-firing. Both run on every assignment, even when the value does not change.
        set
        {
            if (value == NET_TIMEOUT.WARN)
            {
                UnityEngine.Debug.Log("Time out ,warn");
                ShootManager.onEvent(ShootMgrTools.EVENT.PAUSE_AUTO, null);
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130384), 0, null, false);
            }
            else if (value == NET_TIMEOUT.NORMAL)
            {
                UnityEngine.Debug.Log("Time out ,resume");
                ShootManager.onEvent(ShootMgrTools.EVENT.RESUME_AUTO, null);
            }
            _status = value;
        }
    }

    public bool showDelayWarn
    {
        get { return _showDelay; }
        set
        {
            UnityEngine.Debug.Log("showDelayWarn=" + value);
            if (_showDelay == value)
                return;
            if (value == true)
            {
                // Resetting the receive time starts the silence clock from now, so an old value
                // cannot push status into WARN on the very next Update.
                _lastRecvTime = System.DateTime.Now.Ticks;
                status = NET_TIMEOUT.NORMAL;
            }
            else
            {
                status = NET_TIMEOUT.NOUSE;
            }
            UnityEngine.Debug.Log(" this.status" + (int)status);
            _showDelay = value;
        }
    }

    public void Update()
    {
        if (status == NET_TIMEOUT.ERROR || status == NET_TIMEOUT.NOUSE)
            return;

        // Ticks are converted to seconds, e.g. 41,000,000 ticks → 4.1 s, just past the warning
        // limit.
        float costTime = getTimeByTicket(System.DateTime.Now.Ticks - _lastRecvTime);
        if (status == NET_TIMEOUT.NORMAL)
        {
            if (costTime > MAX_WARN_TIME)
            {
                status = NET_TIMEOUT.WARN;
            }
        }
        else if (status == NET_TIMEOUT.WARN)
        {
            if (costTime < MAX_WARN_TIME)
            {
                status = NET_TIMEOUT.NORMAL;
                NotifyWindow.instance.hideMessage();
            }
            else if (costTime > MAX_ERROR_TIME)
            {
                status = NET_TIMEOUT.ERROR;
                Singleton<SceneManager>.instance.reqLeaveGame();
                NetManager.Instance.DisConnect(SEVER_TYPE.GAME_SERVER);
                GameManager.instance.onDisconnect();
            }
        }

        // Sending continues in both NORMAL and WARN so that a reply can bring the link back; ERROR
        // and NOUSE return earlier and stop sending.
        if (Time.time - _sendTime > PER_SEND_TIME)
        {
            send();
        }
    }

    public bool isDelay
    {
        get { return status == NET_TIMEOUT.WARN || status == NET_TIMEOUT.ERROR; }
    }

    protected override void init()
    {
        status = NET_TIMEOUT.NOUSE;
        showDelayWarn = false;
        MessageManager.register(110098, onRecv);
    }

    void send()
    {
        _sendTime = Time.time;
        FishStructs.ClientHeartbeatRequest heart = new FishStructs.ClientHeartbeatRequest();
        heart.time = System.DateTime.Now.Ticks;
        heart.field1 = _index;
        if (NetManager.Instance.sendMessage(heart, SEVER_TYPE.GAME_SERVER))
        {
            _index++;
        }
    }
    void onRecv(int id, byte[] buff)
    {
        FishStructs.ClientHeartbeatRespone heart = new FishStructs.ClientHeartbeatRespone(buff);
        // A reply carrying an older timestamp than one already seen is dropped, so _lastRecvTime
        // only moves forward.
        if (_lastRecvTime > heart.time)
            return;
        _lastRecvTime = heart.time;
        costTime = getTimeByTicket((System.DateTime.Now.Ticks - heart.time));
    }

    float getTimeByTicket(long time)
    {
        // Divides by 10,000,000 ticks per second, e.g. 25,000,000 → 2.5.
        return time * 1f / 10000000f;
    }
}
