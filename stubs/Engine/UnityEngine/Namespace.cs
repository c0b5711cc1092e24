// Stand-in for the Unity engine: the namespaces that the game code imports. The sub-namespaces are
// only imported, never used, so each holds just a marker to make it exist.
namespace UnityEngine
{
}

namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.EventSystems
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Networking
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker
    {
    }
}
