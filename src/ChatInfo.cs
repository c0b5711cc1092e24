/// <summary>
/// One chat line. A struct, as the chat code fills a local field by field before adding it to a
/// list. textType is 1 for a normal sender and 2 for the system sender.
/// </summary>
public struct ChatInfo
{
    public string name;
    public string text;
    public int textType;
}
