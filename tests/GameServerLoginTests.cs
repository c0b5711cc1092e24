extern alias server;
using System;
using System.Net.Sockets;
using FishStructs;
using Xunit;

public class GameServerLoginTests
{
    // The client's own messages, as HallManager and ExchangeManager send and read them: the login
    // reply carries the uin of the request and the coins the server holds, and drawing the hall's
    // coins adds them to that balance.
    [Fact]
    public void LoginReportsTheHeldCoinsAndDrawAddsTheHallCoins()
    {
        server::GameServer.Server srv = new server::GameServer.Server(0, 0);
        srv.State.GetOrAddUser(1048685).Coin = 2500;
        srv.Start();
        try
        {
            using (TcpClient client = new TcpClient("127.0.0.1", srv.Port))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;

                protoRalranorAuthorizeReq req = new protoRalranorAuthorizeReq();
                req.userId = 1048685;
                req.account = "1048685";
                req.reserve = "token";
                req.device_id = "1048685";
                send(stream, req);
                LoginRespone login = new LoginRespone(readUntil(stream, 110000));
                Assert.Equal(1048685u, login.uin);
                Assert.Equal(2500u, login.coin);
                Assert.Contains(login.area_list, a => a.area_id == 1 && a.area_flags == 0);

                Draw3rdWealthRequest draw = new Draw3rdWealthRequest();
                draw.uin = login.uin;
                draw.coin = 700;
                send(stream, draw);
                Draw3rdWealthRespone drawn = new Draw3rdWealthRespone(readUntil(stream, 110331));
                Assert.Equal(0, drawn.result);
                Assert.Equal(3200L, drawn.coin);
                Assert.Equal(3200L, srv.State.FindUser(1048685).Coin);
            }
        }
        finally
        {
            srv.Stop();
        }
    }

    static void send(NetworkStream stream, MsgHead msg)
    {
        ByteArray ba = new ByteArray();
        msg.packData(ba);
        byte[] frame = ba.getBytes();
        stream.Write(frame, 0, frame.Length);
    }

    // Skips the frames that come before (the client-IP push on connect).
    static byte[] readUntil(NetworkStream stream, uint id)
    {
        while (true)
        {
            byte[] header = read(stream, new byte[16], 0);
            uint len = (uint)(header[0] << 24 | header[1] << 16 | header[2] << 8 | header[3]);
            byte[] frame = new byte[len];
            Buffer.BlockCopy(header, 0, frame, 0, 16);
            read(stream, frame, 16);
            Assert.True(Crc64.CRC64.CheckCrc64(frame));
            if ((uint)(header[4] << 24 | header[5] << 16 | header[6] << 8 | header[7]) == id)
                return frame;
        }
    }

    static byte[] read(NetworkStream stream, byte[] buf, int pos)
    {
        while (pos < buf.Length)
        {
            int n = stream.Read(buf, pos, buf.Length - pos);
            Assert.True(n > 0);
            pos += n;
        }
        return buf;
    }
}
