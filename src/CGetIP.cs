/*
 * Fetches the client's IP address from a separate IP server. init resets clientIp to 0 and
 * registers _recvIp for message 110315. connect then opens an IP_SERVER connection, taking host
 * and port from config or falling back to the Global defaults. When the reply arrives, _recvIp
 * stores the address, logs it in dotted form and drops the connection, so clientIp stays 0 until a
 * reply is handled.
 */
using UnityEngine;
public class CGetIP : Singleton<CGetIP>
{
    public CGetIP()
    {
    }
    public uint  clientIp { get; set; }
	override protected void init()
    {
        clientIp = 0;
        MessageManager.register(110315, _recvIp);
	}
    public void connect()
    {

        NetManager.Instance.connect(CConfigManage.getString("GETIP_SERVER", Global.ipServer), CSeverConfig.getServerPort("GETIP_PORTS", Global.ipservPort), SEVER_TYPE.IP_SERVER, false);
    }

    private void _recvIp(int id, byte[] buff)
    {
        FishStructs.ClientIpRespone response = new FishStructs.ClientIpRespone(buff);

        if (response != null)
        {

            clientIp = response.ip;


        }
        DebugProcess.addLog("client IP=" + NumberToIP((int)clientIp));


        // The IP server is only needed for this one reply, so the connection is closed as soon as
        // it has been handled.
        NetManager.Instance.DisConnect(SEVER_TYPE.IP_SERVER);
    }

    /// <summary>
    /// 将数值掩码转换成字符串格式输出
    /// </summary>
    /// <param name="intIPAddress">整型掩码数值</param>
    /// <returns>掩码字符串格式</returns>
    private string NumberToIP(int intIPAddress)
    {
        int number;
        if (intIPAddress >= 0) //如果是正数进行正常的转换
        {
            number = intIPAddress;
        }
        else //如果是负数则先加1，然后再进行转换
        {
            number = intIPAddress + 1;
        }
        int a = number / 256 / 256 / 256;
        int residue_A = a * 256 * 256 * 256;
        int b = (number - residue_A) / 256 / 256;
        int residue_B = b * 256 * 256 + residue_A;
        int c = (number - residue_B) / 256;
        int d = number - c * 256 - residue_B;
        if (intIPAddress < 0) //负数要对每一段加上255进行补位
        {
            a = 255 + a;
            b = 255 + b;
            c = 255 + c;
            d = 255 + d;
        }
        return string.Format("{0}.{1}.{2}.{3}", d, c, b, a);
    }
}
