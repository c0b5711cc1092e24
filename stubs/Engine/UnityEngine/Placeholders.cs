// Stand-in for the scenes and prefabs that are not here: placeholder objects (design section 2).
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        // A scene root that stands for scene content that is not here.
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.isPlaceholder = true;
            return go;
        }

        internal static GameObject CreatePlaceholderAsset(string name)
        {
            GameObject go = new GameObject(name, true);
            go.isPlaceholder = true;
            return go;
        }
    }
}
