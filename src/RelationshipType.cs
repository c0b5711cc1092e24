/// <summary>
/// How a chat contact relates to the player; All is the "everyone" entry at the top of the list.
/// </summary>
public enum RelationshipType
{
    Unknown,
    All,
    Friend,
    Stranger,
}
