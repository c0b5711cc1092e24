// Stand-in for the Gif2Textures plugin, which the tree only names in a `using` line; a namespace
// needs a type to exist, so it holds one internal marker.
namespace Gif2Textures
{
    internal static class NamespaceMarker
    {
    }
}
