/// <summary>
/// result of TalentSignupRespone when the player cannot pay the sign-up fee; JoyManager then
/// offers the shop. -1 is the code it words as "diamonds not enough".
/// </summary>
public enum JOY_SIGN_UP_ERROR
{
    CODE_JOY_SCHEDULE_DIAMOND_NOT_ENOUGH = -1,
    CODE_JOY_SCHEDULE_COIN_NOT_ENOUGH = -2
}
