/// <summary>
/// Module name CDataExchange sends under.
/// </summary>
public enum EventModule
{
    MODULE_EXCHANGE
}
