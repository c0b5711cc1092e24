/// <summary>
/// Activity events sent from the activity cells.
/// </summary>
public class EVENT_ENUM
{
    public const int GET_ACTIVITY_INFO = 600;
    public const int GET_ACTIVITY_REWARD = 601;
}
