/// <summary>
/// Ids shared with the server and the rank cells.
/// </summary>
public static class EntityDef
{
    /// <summary>
    /// Sent as the room id of the athletic rank request; the activity list gives the spring
    /// festival type 3 as well.
    /// </summary>
    public enum CULTURE_ACTIVITY_ID
    {
        CULTURE_ACTIVITY_ID_SPRINGFES = 3,
    }

    /// <summary>
    /// RankCell.updateCell shows a gold icon for 0 and a ticket icon for 1; the jackpot board shows
    /// neither.
    /// </summary>
    public enum RankListType
    {
        RankJackpot_4 = 4,
    }
}
