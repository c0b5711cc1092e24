/*
 * Runs the game's network traffic with one NetClient per SEVER_TYPE kept in _clientList. A
 * background thread started in Start sends at most one queued message per writable client on each
 * pass and lets each connected client read. Unity's Update turns client status changes into global
 * events and hands received packets to MessageManager. Packets arrive in _recvList through
 * recvData, which checks the CRC and answers heartbeats itself; Update drains that list under a
 * lock and recycles each packet into a pool. Callers queue outgoing messages with sendMessage,
 * which accepts them only while the client reports a connection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using NetWork;
using FishStructs;
public class NetManager : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Heartbeat message id; recvData answers it with a bare MsgHead of the same id instead of
    /// queueing it.
    /// </summary>
    private const int MSG_HEART = 3;
    private List<RecvPacket> _recvList = new List<RecvPacket>();//得到服务器的包
    /// <summary>
    /// Pool behind getPacket and recyclePacket; it has no lock of its own, and recyclePacket runs
    /// from DispatchPack in Update.
    /// </summary>
    private Queue<RecvPacket> _poolPacket = new Queue<RecvPacket>();
    /// <summary>
    /// One client per server type. getClient adds entries lazily; DisConnect, checkState after a
    /// disconnect, and release remove them. The worker thread copies the values under this lock.
    /// </summary>
    private Dictionary<SEVER_TYPE, NetClient> _clientList = new Dictionary<SEVER_TYPE, NetClient>();
    /// <summary>
    /// Reused each frame so DispatchPack can release the _recvList lock before running handlers.
    /// </summary>
    private List<RecvPacket> _recvTempList = new List<RecvPacket>();//用于传递的临时列表
    #endregion
    public NetManager()
    {
    }
    /// <summary>
    /// Set in Awake, so reads before Awake return null.
    /// </summary>
    private static NetManager _Instance = null;
    //外部访问实例
    public static NetManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _Instance = this;
    }

    void Start()
    {
        BaseLib.ThreadMgr.bQuit = false;
        // threadMain does one send pass and one receive pass per call and returns SLEEP.
        BaseLib.ThreadMgr.createThread(threadMain);
        _poolPacket.Clear();
    }

    public void connect(servInfo serv)
    {
        NetClient client = getClient(serv.nType);
        if (client != null)
            client.connect(serv);
    }

    /// <summary>
    /// Never returns null: an unknown type gets a new, unconnected NetClient stored in _clientList,
    /// so isConn, sendMessage and DisConnect also create an entry for a type seen for the first
    /// time.
    /// </summary>
    public NetClient getClient(SEVER_TYPE type)
    {
        NetClient client;
        if (!_clientList.TryGetValue(type, out client))
        {
            client = new NetClient();
            lock (_clientList)
            {
                _clientList[type] = client;
            }
        }
        return client;
    }

    public void connect(string strServer, int port, SEVER_TYPE type, bool autoReconn = false)
    {
        // Resolves strServer through CDns2IP and passes the filled servInfo to connect(servInfo)
        // as the callback.
        CDns2IP.getIpByDns(new servInfo { strServer = strServer, nPort = port, nType = type, autoReconn = autoReconn }, connect, 1.5f);
    }

    /// <summary>
    /// The entry is removed before closing, so later calls for this type get a fresh client from
    /// getClient.
    /// </summary>
    public void DisConnect(SEVER_TYPE type)
    {
        Debug.LogError("DisConnect________________________________" + (int) type);
        NetClient client = getClient(type);
        if (client != null)
        {
            lock (_clientList)
            {
                _clientList.Remove(type);
            }
            client.close();
        }
    }

    public bool isConn(SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        NetClient client = getClient(type);
        if (client != null && client.isConn == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only queues the message; threadSendPack packs and sends it later on the worker thread, whose
    /// Dequeue takes the same lock. Returns false and drops the data when the client is not
    /// connected.
    /// </summary>
    public bool sendMessage(MsgHead data, SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        NetClient client = getClient(type);
        if (client == null || client.isConn == false)
            return false;
        lock (client.sendList)
        {
            client.sendList.Enqueue(data);
        }
        return true;
    }

    /// <summary>
    /// Drops null packets and those failing the CRC64 check. Heartbeats (id 3) are answered at once
    /// through sendMessage and never reach MessageManager; other packets go into _recvList under
    /// the lock that DispatchPack uses.
    /// </summary>
    public void recvData(RecvPacket packet, SEVER_TYPE type = SEVER_TYPE.GAME_SERVER)
    {
        if (packet == null || Crc64.CRC64.CheckCrc64(packet.data) == false)
            return;
        if (packet.nMsgId == MSG_HEART)
        {
            MsgHead head = new MsgHead();
            head.protocol_id = MSG_HEART;
            sendMessage(head, type);
            return;
        }
        lock (_recvList)
        {
            _recvList.Add(packet);
        }
    }

    /// <summary>
    /// Takes a packet from the pool, or allocates one when the pool is empty; pooled packets were
    /// already cleared by recyclePacket.
    /// </summary>
    public RecvPacket getPacket()
    {
        if (_poolPacket.Count > 0)
        {
            return _poolPacket.Dequeue();
        }
        return new RecvPacket();
    }

    public void recyclePacket(RecvPacket packet)
    {
        if (packet != null)
        {
            packet.clear();
            _poolPacket.Enqueue(packet);
        }
    }

    /// <summary>
    /// Closes every client and empties the table; threadSendPack first runs on the calling thread
    /// and sends at most one queued message per writable client.
    /// </summary>
    public void release()
    {
        //close编辑器弹窗需先发点东西
        Instance.threadSendPack();
        NetClient[] list = _clientList.Values.ToArray<NetClient>();
        for (int i = 0, nMax = list.Length; i < nMax; i++)
            list[i].close();
        lock (_clientList)
        {
            _clientList.Clear();
        }
    }

    void Update()
    {
        checkState();
        DispatchPack();
    }

    /// <summary>
    /// Polls each client's statusChg flag once per frame and raises the matching global event on
    /// the main thread. Example: a client at CONNECTSUCC becomes ESTABLISHED and raises
    /// CONNECT_SUCCESS once; later frames skip it because the flag was reset and ESTABLISHED raises
    /// nothing.
    /// </summary>
    void checkState()
    {
        NetClient[] list = _clientList.Values.ToArray<NetClient>();
        for (int i = 0, count = list.Length; i < count; i++)
        {
            byte[] de = new byte[1];
            NetClient client = list[i];
            if (client != null && client.statusChg)
            {
                client.statusChg = false;
                de[0] = (byte)client.server.nType;
                // NOTCONNT and ESTABLISHED are resting states and raise no event.
                if (client.status == NET_STATE.NOTCONNT || client.status == NET_STATE.ESTABLISHED)
                    continue;
                if (client.status == NET_STATE.CONNECTFAILED)
                {

                    client.status = NET_STATE.NOTCONNT;
                    EventSystem.sendEvent((int)GlobalEvent.EVENT_ID.CONNECT_FAILED, client.server, 1);
                }
                else if (client.status == NET_STATE.DISCONNECT)
                {
                    client.status = NET_STATE.NOTCONNT;

                    EventSystem.sendEvent((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, client.server, 1);
                    // A disconnected client is dropped from the table, so the next getClient for
                    // its type creates a new one.
                    lock (_clientList)
                    {
                        _clientList.Remove(client.server.nType);
                    }
                }
                else if (client.status == NET_STATE.CONNECTSUCC)
                {
                    client.status = NET_STATE.ESTABLISHED;
                    EventSystem.sendEvent((int)GlobalEvent.EVENT_ID.CONNECT_SUCCESS, client.server, 1);
                }
            }
        }
    }

    /// <summary>
    /// Copies the queued packets into _recvTempList under the lock and handles them outside it, so
    /// the receiving side is blocked only for the copy.
    /// </summary>
    void DispatchPack()
    {
        if (_recvList.Count == 0)
            return;
        _recvTempList.Clear();
        lock (_recvList)
        {
            _recvTempList.AddRange(_recvList);
            _recvList.Clear();
        }
        for (int i = 0, count = _recvTempList.Count; i < count; i++)
        {
            RecvPacket packet = _recvTempList[i];
            if (packet == null)
                continue;
            DebugProcess.addNetWork(packet.nMsgId);

            // A handler exception is logged and the loop goes on, so one bad message does not stop
            // the rest of the batch; the packet is recycled either way.
            try
            {
                MessageManager.receive(packet.nMsgId, packet.data);
            }
            catch (Exception ex)
            {
                QWDebug.Log(ex.Message);
            }
            recyclePacket(packet);
        }
    }

    //接口线程
    private BaseLib.TRHEAD_RESULT threadMain()
    {
        // Sends before receiving on each pass; any exception is logged and the pass still returns
        // SLEEP.
        try
        {
            threadSendPack();
            threadRecvPack();
            return BaseLib.TRHEAD_RESULT.SLEEP;
        }
        catch (Exception ex)
        {
            QWDebug.Log(ex.Message);
        }
        return BaseLib.TRHEAD_RESULT.SLEEP;
    }

    /// <summary>
    /// Lets each connected client read. The values are copied under the lock so the loop does not
    /// hold it while clients are added or removed.
    /// </summary>
    void threadRecvPack()
    {
        NetClient[] list;
        lock (_clientList)
        {
            list = _clientList.Values.ToArray<NetClient>();
        }
        for (int i = 0, nMax = list.Length; i < nMax; i++)
        {
            NetClient client = list[i];
            if (client != null && client.isConn == true)
            {
                client.recvData();
            }
        }
    }

    void OnDestroy()
    {
        BaseLib.ThreadMgr.release();
        release();
    }

    /// <summary>
    /// Sends at most one message per client per call, oldest first. Clients with canWrite false are
    /// skipped and keep their queue. Each MsgHead is packed into a new ByteArray, and its bytes go
    /// to sendData with their length.
    /// </summary>
    void threadSendPack()
    {
        if (_clientList == null)
            return;
        NetClient[] list;
        lock (_clientList)
        {
            list = _clientList.Values.ToArray<NetClient>();
        }
        for (int i = 0, nMax = list.Length; i < nMax; i++)
        {
            NetClient client = list[i];
            if (client == null || client.canWrite == false)
                continue;
            MsgHead packet = null;
            lock (client.sendList)
            {
                if (client.sendList.Count > 0)
                    packet = client.sendList.Dequeue();
            }
            if (packet != null)
            {
                ByteArray ba = new ByteArray();
                packet.packData(ba);
                byte[] pack = ba.getBytes();
                client.sendData(pack, (uint) pack.Length);
            }
        }
    }
}
