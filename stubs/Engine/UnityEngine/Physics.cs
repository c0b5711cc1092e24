// Stand-in for Unity's physics parts: colliders keep their state and 3D ray casts hit nothing. In 2D
// the frame loop moves each body by its velocity, and a body's box touching the box of a collider
// without a body raises OnCollisionEnter2D (OnTriggerEnter2D when either is a trigger) on both and
// bounces the body off.
using System.Collections.Generic;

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
        public bool isTrigger { get; set; }

        public Collider2D()
        {
            Physics2D.colliders.Add(this);
        }

        // The world box it covers as centre and half size; false when it covers nothing.
        internal virtual bool GetBox(out Vector2 centre, out Vector2 half)
        {
            centre = Vector2.zero;
            half = Vector2.zero;
            return false;
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
        public Vector2 offset { get; set; }

        // Turning is left out: the box stays upright.
        internal override bool GetBox(out Vector2 centre, out Vector2 half)
        {
            Vector3 scale = transform.lossyScale;
            centre = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
            half = new Vector2(System.Math.Abs(size.x * scale.x) / 2f, System.Math.Abs(size.y * scale.y) / 2f);
            return half.x > 0f && half.y > 0f;
        }
    }

    public sealed partial class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public Rigidbody2D()
        {
            Physics2D.bodies.Add(this);
        }
    }

    internal static class Physics2D
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // One fixed step: bodies move, then each body's colliders meet the others.
        internal static void Step(float deltaTime)
        {
            bodies.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            List<Collider2D> live = colliders.FindAll(c => c.enabled && !c.m_GameObject.isAsset && c.m_GameObject.activeInHierarchy);
            // Bodies meet only colliders without a body, as if the layers kept bodies apart.
            List<Collider2D> still = live.FindAll(c => !bodies.Exists(b => b.m_GameObject == c.m_GameObject));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in bodies.ToArray())
            {
                if (body.m_GameObject.isAsset || !body.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                body.transform.position += (Vector3)body.velocity * deltaTime;
                foreach (Collider2D own in live.FindAll(c => c.m_GameObject == body.m_GameObject))
                {
                    foreach (Collider2D other in still)
                    {
                        Vector2 push;
                        if (!Overlap(own, other, out push))
                        {
                            continue;
                        }
                        now.Add((own, other));
                        if (!touching.Contains((own, other)))
                        {
                            Touch(own, other);
                        }
                        if (!own.isTrigger && !other.isTrigger && body.m_GameObject.activeInHierarchy)
                        {
                            Bounce(body, push);
                        }
                    }
                }
            }
            touching = now;
        }

        static void Touch(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Messages.Send(a.m_GameObject, "OnTriggerEnter2D", b);
                Messages.Send(b.m_GameObject, "OnTriggerEnter2D", a);
                return;
            }
            Messages.Send(a.m_GameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.m_GameObject });
            Messages.Send(b.m_GameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.m_GameObject });
        }

        // push is the shortest move that takes a out of b.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push)
        {
            push = Vector2.zero;
            Vector2 ca, ha, cb, hb;
            if (!a.GetBox(out ca, out ha) || !b.GetBox(out cb, out hb))
            {
                return false;
            }
            float dx = ha.x + hb.x - System.Math.Abs(ca.x - cb.x);
            float dy = ha.y + hb.y - System.Math.Abs(ca.y - cb.y);
            if (dx <= 0f || dy <= 0f)
            {
                return false;
            }
            push = dx < dy ? new Vector2(ca.x < cb.x ? -dx : dx, 0f) : new Vector2(0f, ca.y < cb.y ? -dy : dy);
            return true;
        }

        // As off a wall of full bounciness: the body leaves the overlap and its velocity turns
        // back along the push.
        static void Bounce(Rigidbody2D body, Vector2 push)
        {
            body.transform.position += (Vector3)push;
            Vector2 v = body.velocity;
            if (push.x != 0f && v.x * push.x < 0f)
            {
                v.x = -v.x;
            }
            if (push.y != 0f && v.y * push.y < 0f)
            {
                v.y = -v.y;
            }
            body.velocity = v;
        }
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
