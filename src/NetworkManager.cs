/// <summary>
/// Module name the activity cells send under.
/// </summary>
public class NetworkManager
{
    public enum dispatherType
    {
        NET_DISPATCHER_TYPE_VISIT_API
    }
}
