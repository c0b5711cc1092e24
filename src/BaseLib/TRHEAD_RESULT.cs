namespace BaseLib
{
    /// <summary>
    /// What a thread procedure asks of ThreadMgr after one pass.
    /// </summary>
    public enum TRHEAD_RESULT
    {
        SLEEP
    }
}
