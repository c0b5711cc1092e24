/*
 * Lists IP address families: IPv4, IPv6, or an unknown family.
 */
namespace NetWork
{
    public enum IP_FAMILY
    {
        IP_V4,
        IP_V6,
        IP_UNKOWN
    }
}
