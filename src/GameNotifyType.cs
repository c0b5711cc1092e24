/// <summary>
/// What a NotifyCell row links to.
/// </summary>
public enum GameNotifyType
{
    Game,
    Mail,
    Room,
}
