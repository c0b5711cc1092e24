/// <summary>
/// Module name DataActivity sends under.
/// </summary>
public enum EVENT_TYPE
{
    FRAME_EVENT
}
