/// <summary>
/// TaskInfo.status of a liveness task, on the same scale as FishStructs.TaskState.
/// </summary>
public enum TaskStatus
{
    SUCCESS = 2,
    GETED = 3,
    OVER = 4,
}
