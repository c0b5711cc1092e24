/*
 * Data types for the network layer: servInfo describes a server to connect to, and RecvPacket
 * holds one received message with its id, length, offset and byte buffer.
 */
namespace NetWork
{
    public class servInfo
    {
        public string strServer, strIp;
        public int nPort;
        public SEVER_TYPE nType;
        public bool autoReconn;
        public bool isIp;
        public IP_FAMILY ipFamily;
        public servInfo()
        {
            strServer = string.Empty;
            strIp = string.Empty;
            nPort = 0;
            nType = SEVER_TYPE.GAME_SERVER;
            autoReconn = false;
            isIp = false;
            ipFamily = IP_FAMILY.IP_V4;
        }
        /// <summary>
        /// Compares only strServer and nPort, ignoring nType, strIp and the other fields; a null
        /// other throws NullReferenceException.
        /// </summary>
        public bool equals(servInfo other)
        {
            if (strServer == other.strServer && nPort == other.nPort)
                return true;
            return false;
        }
    }

    /// <summary>
    /// 收到数据的封包结构
    /// </summary>
    public class RecvPacket
    {
        public static int MAX_LEN = 4096;
        public static int NORMAL_LEN = 256;
        public int nLen, nMsgId, nOffset;
        public byte[] data;
        public RecvPacket()
        {
            clear();
        }
        /// <summary>
        /// Allocates a fresh NORMAL_LEN (256) byte buffer on each call instead of reusing data, so
        /// every recycled packet starts with its own new array.
        /// </summary>
        public void clear()
        {
            nLen = 0;
            nMsgId = 0;
            nOffset = 0;
            data = new byte[NORMAL_LEN];
        }
    }
}
