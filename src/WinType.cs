/// <summary>
/// Hall views for HallWindow.switchWin, which also hands the value to MainApp.SetGameState: the
/// turntable is the hall state, and the room list keeps clear of the in-game state so that Escape
/// there does not leave a game.
/// </summary>
public enum WinType
{
    AreaTurntable = GAME_STATE.GAME_STATE_HALL,
    RoomList = GAME_STATE.GAME_STATE_GAMESENCE + 1,
}
