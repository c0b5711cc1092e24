/// <summary>
/// What a NotifyCell row links to.
/// </summary>
public enum GameNotifyType
{
    Game,
    Mail,
    // The cell opens a room invite under this name; GameNotify makes those rows as Game.
    Room = Game,
}
