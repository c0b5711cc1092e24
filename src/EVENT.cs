/// <summary>
/// Events of the state-machine test (StateTest, state1, state2).
/// </summary>
public enum EVENT
{
    EVENT1 = 1,
    EVENT2,
    EVENT3,
    EVENT4,
}
