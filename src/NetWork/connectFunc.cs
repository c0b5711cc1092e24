namespace NetWork
{
    /// <summary>
    /// Called by CDns2IP with the server once its address lookup has finished or timed out.
    /// </summary>
    public delegate void connectFunc(servInfo serv);
}
