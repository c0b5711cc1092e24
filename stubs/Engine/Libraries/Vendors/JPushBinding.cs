// Stand-in for the JPush push-notification SDK: the service is not rebuilt, so tags and alias go
// nowhere.
namespace JPush
{
    public static class JPushBinding
    {
        public static void setTags(string tags)
        {
        }

        public static void setAlias(string alias)
        {
        }
    }
}
