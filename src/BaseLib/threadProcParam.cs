namespace BaseLib
{
    /// <summary>
    /// Thread procedure that takes the object stored beside it in ThreasParam.
    /// </summary>
    public delegate TRHEAD_RESULT threadProcParam(object param);
}
