/// <summary>
/// The screen edge Global.TweenOutScreenEdge moves a widget past.
/// </summary>
public enum ScreenEdge
{
    Left,
    Bottom,
}
