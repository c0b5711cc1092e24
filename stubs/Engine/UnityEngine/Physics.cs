// Stand-in for Unity's physics parts: colliders keep their state; there is no physics world, so
// ray casts hit nothing and no collision is ever raised.
namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public partial class Collider2D : Behaviour
    {
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
        public Vector2 offset { get; set; }
    }

    public partial class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        // The project's own layers come after the built-in ones.
        static readonly string[] projectLayers = { "2DUI", "2DUI_TOP" };

        public int value { get; set; }

        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(builtinLayers, layerName);
            if (i >= 0)
            {
                return i;
            }
            i = System.Array.IndexOf(projectLayers, layerName);
            return i < 0 ? -1 : 8 + i;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = new LayerMask();
            m.value = intVal;
            return m;
        }
    }
}
