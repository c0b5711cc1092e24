using FishStructs;
using Xunit;

public class WireCodecTests
{
    // A request packed as NetManager.threadSendPack packs it is read back by its byte[]
    // constructor and passes the CRC64 check that NetManager.recvData applies to each frame.
    [Fact]
    public void PackedRequestReadsBackAndPassesTheFrameCheck()
    {
        AcceptTaskRequest req = new AcceptTaskRequest();
        req.uin = 1048685;
        req.task_id = 7;
        ByteArray ba = new ByteArray();
        req.packData(ba);
        byte[] frame = ba.getBytes();

        Assert.Equal(24, frame.Length);
        Assert.True(Crc64.CRC64.CheckCrc64(frame));
        AcceptTaskRequest back = new AcceptTaskRequest(frame);
        Assert.Equal(10058u, back.protocol_id);
        Assert.Equal(24u, back.data_len);
        Assert.Equal(1048685u, back.uin);
        Assert.Equal(7u, back.task_id);

        frame[20] ^= 0x01;
        Assert.False(Crc64.CRC64.CheckCrc64(frame));
    }
}
