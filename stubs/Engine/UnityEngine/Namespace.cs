// Stand-in for the Unity engine: the namespace that the game code imports.
namespace UnityEngine
{
}
