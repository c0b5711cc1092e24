/// <summary>
/// Which red-dot badge MessagePromt.showMsgPromt toggles.
/// </summary>
public enum MsgPromtType
{
    Mail,
    Bag,
    Chat,
    Activity,
}
