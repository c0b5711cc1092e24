/// <summary>
/// One contact in the chat contact list, filled field by field like ChatInfo.
/// </summary>
public struct FriendData
{
    public int userID;
    public string nickName;
    public string icon;
    public RelationshipType relationship;
}
