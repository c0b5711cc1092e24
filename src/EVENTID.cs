/// <summary>
/// Activity events sent by DataActivity.
/// </summary>
public enum EVENTID
{
    ACTIVITYLIST = 500,
    ACTIVITYRULE,
    ACTIVITYSHOW,
    RECIEVABLEREWARD,
    RECOMMENDATION
}
