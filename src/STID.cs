/// <summary>
/// Ids of the operating-activity replies.
/// </summary>
public enum STID
{
    QueryOperateActivityRespone = 110360,
    GetOperateActivityRespone = 110361,
    RuleOperateActivityRespone = 110362,
    DataOperateActivityRespone = 110363,
    ActivityListRespone = 110365
}
