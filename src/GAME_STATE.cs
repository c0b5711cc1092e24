/// <summary>
/// Values for MainApp.SetGameState; callers elsewhere pass 1 for the hall.
/// </summary>
public static class GAME_STATE
{
    public const int GAME_STATE_INIT = 0;
    public const int GAME_STATE_HALL = 1;
    public const int GAME_STATE_GAMESENCE = 2;
}
