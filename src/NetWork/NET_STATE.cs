namespace NetWork
{
    /// <summary>
    /// Connection state of a NetClient. NetClient moves it to CONNECTSUCC, CONNECTFAILED or
    /// DISCONNECT; NetManager.checkState raises the event and moves it on to ESTABLISHED or
    /// NOTCONNT.
    /// </summary>
    public enum NET_STATE
    {
        NOTCONNT,
        CONNECTSUCC,
        ESTABLISHED,
        CONNECTFAILED,
        DISCONNECT
    }
}
