namespace FishStructs
{
    /// <summary>
    /// TaskInfo.status: TaskInfoUI reads the same field as 0 accept, 1 running, 2 claimable and 4
    /// expired.
    /// </summary>
    public enum TaskState
    {
        UNACCEPTED = 0,
        ACCEPTED = 1,
        COMPLETE = 2,
        EXPIRED = 4,
    }
}
