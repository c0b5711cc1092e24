/// <summary>
/// Activity tab kinds; ActivityButtonToggle maps the server's activity type onto these.
/// </summary>
public enum ActivityButtonToggleType
{
    Unkwon,
    Exchange,
    Share,
    Festival,
    PK,
    CDKey,
    RechargeActivity,
    FishCollectionActivity,
}
