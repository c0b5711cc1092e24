/// <summary>
/// Install source sent to the server when the config gives no SOURCE.
/// </summary>
public enum SOURCES
{
    SOURCE_GP = 1,
}
