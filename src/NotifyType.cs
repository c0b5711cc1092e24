/// <summary>
/// Button counts for NotifyWindow.showMessage: one confirm button, or confirm and cancel.
/// </summary>
public static class NotifyType
{
    public const int confirm = 1;
    public const int yesNo = 2;
}
