/// <summary>
/// Events of the data modules.
/// </summary>
public enum Events
{
    DATA_INITED = 300,
    DATA_GET_FRIEND_LEVEL
}
