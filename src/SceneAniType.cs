/// <summary>
/// The game type SceneManager.OnStartGame reports: 1 for a match room.
/// </summary>
public enum SceneAniType
{
    SceneFish = 1,
}
