/*
 * Runs one loopback round trip through NetManager. A TcpListener stands in for the game server,
 * NetManager connects to it, and the test writes a heartbeat frame followed by a reply that is
 * split in two. The engine loop is stepped until the connect event and the registered reply
 * handler both fire, and then the client's heartbeat answer is read back and checked. Handlers are
 * registered before the connection and removed in finally, and EngineLoop is reset at both ends,
 * so nothing static outlives the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FishStructs;
using NetWork;
using UnityEngine;
using Xunit;

public class NetClientTests
{
    // NetManager connects a NetClient to a loopback server, raises the connect event, answers the
    // server's heartbeat at once, and hands a reply that arrives in two pieces (the first cut inside
    // its header) to the handler registered for its id.
    [Fact]
    public void FramedReplyReachesTheRegisteredHandler()
    {
        EngineLoop.Reset();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the OS pick a free port, which is read back here for the client.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;

        servInfo connected = null;
        RecvMsgRespone received = null;
        onEventFunc onConnect = (id, param) => connected = param as servInfo;
        MessageHandle onRecv = (id, buff) => received = new RecvMsgRespone(buff);
        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_SUCCESS, onConnect);
        MessageManager.register((int)CMDDEF.RECV_MSG_RESPONE, onRecv);
        try
        {
            GameObject go = new GameObject("NetManager");
            go.AddComponent<NetManager>();
            NetManager.Instance.connect(new servInfo { strServer = "127.0.0.1", nPort = port, nType = SEVER_TYPE.GAME_SERVER });

            Stopwatch watch = Stopwatch.StartNew();
            // Poll takes microseconds, so 5000000 waits up to 5 s for the client's connection
            // before AcceptTcpClient would block.
            Assert.True(listener.Server.Poll(5000000, SelectMode.SelectRead));
            using (TcpClient server = listener.AcceptTcpClient())
            {
                NetworkStream stream = server.GetStream();
                stream.ReadTimeout = 5000;

                MsgHead heart = new MsgHead();
                // A frame with protocol id 3 is the heartbeat; the client's answer is expected to
                // carry the same id and a length of 16.
                heart.protocol_id = 3;
                RecvMsgRespone reply = new RecvMsgRespone();
                reply.name = "captain";
                reply.data = new string('x', 600);
                ByteArray ba = new ByteArray();
                heart.packData(ba);
                byte[] first = ba.getBytes();
                ba = new ByteArray();
                reply.packData(ba);
                byte[] second = ba.getBytes();
                // Both frames go into one buffer so the write can be cut at any offset across
                // them.
                byte[] bytes = new byte[first.Length + second.Length];
                Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
                Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);

                // Sends the whole heartbeat plus the reply's first 8 bytes, so the reply's header
                // arrives cut in half.
                stream.Write(bytes, 0, first.Length + 8);
                // Both waiting loops share the one stopwatch, so the whole exchange gets 5 s in
                // all.
                while (connected == null && watch.ElapsedMilliseconds < 5000)
                    step();
                stream.Write(bytes, first.Length + 8, bytes.Length - first.Length - 8);
                while (received == null && watch.ElapsedMilliseconds < 5000)
                    step();

                Assert.NotNull(connected);
                Assert.Equal(SEVER_TYPE.GAME_SERVER, connected.nType);
                Assert.True(NetManager.Instance.isConn(SEVER_TYPE.GAME_SERVER));
                Assert.NotNull(received);
                Assert.Equal(110018u, received.protocol_id);
                Assert.Equal("captain", received.name);
                Assert.Equal(new string('x', 600), received.data);

                byte[] answer = new byte[16];
                int n = 0;
                // Read may return fewer bytes than asked, so it loops until all 16 bytes of the
                // answer are in.
                while (n < answer.Length)
                {
                    int r = stream.Read(answer, n, answer.Length - n);
                    if (r <= 0)
                        throw new IOException("link closed");
                    n += r;
                }
                MsgHead head = new MsgHead();
                head.getData(new ByteArray(answer, 0));
                Assert.Equal(3u, head.protocol_id);
                Assert.Equal(16u, head.data_len);
                Assert.True(Crc64.CRC64.CheckCrc64(answer));
            }
        }
        finally
        {
            // Removes the handlers from the static registries so later tests do not see them.
            EventSystem.unregEvent((int)GlobalEvent.EVENT_ID.CONNECT_SUCCESS, onConnect);
            MessageManager.unregister((int)CMDDEF.RECV_MSG_RESPONE, onRecv);
            listener.Stop();
            EngineLoop.Reset();
        }
    }

    static void step()
    {
        // Advances one frame at 30 fps, then sleeps 5 ms so the waiting loops do not spin.
        EngineLoop.Step(1f / 30f);
        Thread.Sleep(5);
    }
}
