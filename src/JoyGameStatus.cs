/// <summary>
/// TalentRankStatus.result as JoyManager keeps it in joyGameStatus: 3 is the start of the match
/// (SceneManager compares with 3 as well).
/// </summary>
public enum JoyGameStatus
{
    JOY_GAME_STATUS_BEGIN = 3,
}
