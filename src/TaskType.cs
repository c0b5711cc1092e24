/// <summary>
/// Task target types (tDictTask TARGET_TYPE). ACTIVED also serves as the STYLE of the liveness
/// tasks, after daily (1) and challenge (2).
/// </summary>
public enum TaskType
{
    HIT_FISH = 1,
    HIT_FISH_GAME_ROOM = 2,
    ACTIVED = 3,
    HIT_FISH_NUM = 4,
    HIT_FISH_COIN = 5,
    INTO_ROOM = 6,
    SIGN_IN = 7,
    SHARP_TIME = 8,
    JOIN_COMPET_NUM = 9,
    JOIN_TALENT_NUM = 10,
    RECHARGE_NUM = 11,
    ONLINE_TIME = 12,
}
