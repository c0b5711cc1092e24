/// <summary>
/// Activity types in the server's activity list; ActivityButtonToggle maps the same numbers to its
/// tabs.
/// </summary>
public enum ACTIVITY_TYPE
{
    ACTIVITY_TYPE_TICKET = 1,
    ACTIVITY_TYPE_SHARE = 2,
    ACTIVITY_TYPE_SPRING = 3,
    ACTIVITY_TYPE_CDK = 5,
}
