/// <summary>
/// Analytics logging that FbMgr provides.
/// </summary>
public interface IFaceBook
{
    void writeLog(string eventId);

    void payLog(float price, string orderid);
}
