/*
 * Keeps one TCP link to one server. connect starts a background thread that waits up to five
 * seconds for the connection, while recvData polls without blocking and rebuilds frames from the
 * byte stream before handing each one to NetManager.recvData with the server's type. Every path
 * that ends a link swaps out _socket, and each thread checks the socket it holds against the
 * current _socket, so a link that has been replaced cannot change status. _setStatus sets the
 * status first and then raises statusChg for NetManager.checkState to pick up.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using FishStructs;

namespace NetWork
{
    /// <summary>
    /// One TCP link to one server. It connects on a thread of its own; sending and receiving run on
    /// NetManager's worker thread, and status changes are picked up by NetManager.checkState on the
    /// main loop through statusChg.
    /// </summary>
    public class NetClient
    {
        /// <summary>
        /// data_len, protocol_id and check_data, all big-endian.
        /// </summary>
        private const int HEAD_LEN = 16;
        /// <summary>
        /// Milliseconds given to WaitOne; if no connection is made by then, the socket is closed
        /// and the status ends up CONNECTFAILED.
        /// </summary>
        private const int CONNECT_TIME_OUT = 5000;

        public Queue<MsgHead> sendList = new Queue<MsgHead>();
        public servInfo server;
        /// <summary>
        /// Written by the connect thread and the worker thread and read on the main loop, hence
        /// volatile.
        /// </summary>
        public volatile NET_STATE status = NET_STATE.NOTCONNT;
        public volatile bool statusChg = false;

        private volatile Socket _socket;
        /// <summary>
        /// One Receive reads at most this many bytes; longer data is read over later polls.
        /// </summary>
        private byte[] _recvBuf = new byte[RecvPacket.MAX_LEN];
        // The frame being read; a frame may arrive over several recvData calls.
        private RecvPacket _packet;

        public bool isConn
        {
            get { return _socket != null && (status == NET_STATE.CONNECTSUCC || status == NET_STATE.ESTABLISHED); }
        }

        public bool canWrite
        {
            get
            {
                Socket socket = _socket;
                // A zero wait makes Poll return at once, true only when a send will not block.
                return socket != null && isConn && socket.Poll(0, SelectMode.SelectWrite);
            }
        }

        /// <summary>
        /// Connects to strIp when the look-up found one, otherwise to strServer.
        /// </summary>
        public void connect(servInfo serv)
        {
            // Clearing the old socket first makes its connect thread and reads see a different
            // _socket, so their results are dropped.
            close();
            server = serv;
            Socket socket = new Socket(serv.ipFamily == IP_FAMILY.IP_V6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket = socket;
            string host = serv.isIp ? serv.strIp : serv.strServer;
            // The thread captures the local socket, not the field, so that _connect can later
            // detect that the socket was replaced.
            Thread thread = new Thread(() => _connect(socket, host, serv.nPort));
            thread.IsBackground = true;
            thread.Start();
        }

        private void _connect(Socket socket, string host, int port)
        {
            NET_STATE state = NET_STATE.CONNECTFAILED;
            try
            {
                IAsyncResult result = socket.BeginConnect(host, port, null, null);
                if (result.AsyncWaitHandle.WaitOne(CONNECT_TIME_OUT))
                {
                    socket.EndConnect(result);
                    state = NET_STATE.CONNECTSUCC;
                }
                else
                {
                    socket.Close();
                }
            }
            catch (Exception ex)
            {
                QWDebug.Log(ex.Message);
            }
            // A socket closed or replaced meanwhile belongs to a link that NetManager has dropped.
            if (socket == _socket)
                _setStatus(state);
        }

        public void close()
        {
            Socket socket = _socket;
            _socket = null;
            // Dropping a part-read frame makes the next link start with a header.
            _packet = null;
            status = NET_STATE.NOTCONNT;
            if (socket != null)
                socket.Close();
        }

        public void sendData(byte[] buf, uint len)
        {
            Socket socket = _socket;
            if (socket == null)
                return;
            try
            {
                socket.Send(buf, 0, (int)len, SocketFlags.None);
            }
            catch (Exception ex)
            {
                QWDebug.Log(ex.Message);
                // A failed send ends the link just as a failed read does.
                _lost(socket);
            }
        }

        /// <summary>
        /// Reads what has arrived without waiting, and hands each complete frame to NetManager.
        /// </summary>
        public void recvData()
        {
            Socket socket = _socket;
            if (socket == null)
                return;
            try
            {
                if (!socket.Poll(0, SelectMode.SelectRead))
                    return;
                int count = socket.Receive(_recvBuf);
                // Readable with nothing to read means the server closed the link.
                if (count <= 0)
                {
                    _lost(socket);
                    return;
                }
                _parse(count);
            }
            catch (Exception ex)
            {
                QWDebug.Log(ex.Message);
                _lost(socket);
            }
        }

        private void _parse(int count)
        {
            int pos = 0;
            while (pos < count)
            {
                if (_packet == null)
                    _packet = NetManager.Instance.getPacket();
                RecvPacket packet = _packet;
                // Until the header is parsed, nLen is 0 and the target is HEAD_LEN. After that the
                // target is nLen, which includes the header. For a 40-byte frame, 16 bytes are
                // read first and then 24.
                int need = (packet.nLen == 0 ? HEAD_LEN : packet.nLen) - packet.nOffset;
                // Bounded by what is left in this read, so one read can finish a frame and start
                // the next. With 50 bytes and a 40-byte frame, the loop copies 16, then 24, then
                // the first 10 bytes of the next header.
                int len = Math.Min(need, count - pos);
                Buffer.BlockCopy(_recvBuf, pos, packet.data, packet.nOffset, len);
                packet.nOffset += len;
                pos += len;
                if (packet.nLen == 0 && packet.nOffset == HEAD_LEN)
                {
                    ByteArray ba = new ByteArray(packet.data, 0);
                    uint dataLen = 0;
                    uint msgId = 0;
                    ba.read(ref dataLen);
                    ba.read(ref msgId);
                    // The length covers the header, so a value below 16 is invalid; the throw
                    // reaches recvData's catch, which drops the link.
                    if (dataLen < HEAD_LEN)
                        throw new Exception("bad frame length " + dataLen);
                    packet.nLen = (int)dataLen;
                    packet.nMsgId = (int)msgId;
                    // Grows the packet's buffer when the frame is longer than it.
                    if (packet.data.Length < packet.nLen)
                        Array.Resize(ref packet.data, packet.nLen);
                }
                if (packet.nLen > 0 && packet.nOffset == packet.nLen)
                {
                    // Cleared before the handoff so that the next bytes go into a fresh packet
                    // from getPacket.
                    _packet = null;
                    NetManager.Instance.recvData(packet, server.nType);
                }
            }
        }

        private void _lost(Socket socket)
        {
            // A socket that has already been replaced or closed must not mark the current link as
            // lost.
            if (socket != _socket)
                return;
            _socket = null;
            socket.Close();
            _setStatus(NET_STATE.DISCONNECT);
        }

        private void _setStatus(NET_STATE state)
        {
            status = state;
            statusChg = true;
        }
    }
}
