// Stand-in for Unity's rendering, animation and particle parts: nothing is drawn; they keep the
// state the code sets and reads back. A renderer counts as seen while its object stands in a
// camera's view, and hears OnBecameVisible/OnBecameInvisible when that changes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format and mipmap arguments are ignored here, while Unity creates the texture in
        /// that format and with or without a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Takes the size from a PNG header; other image data leaves the size as it is.
        public bool LoadImage(byte[] data)
        {
            // Unity also decodes JPG data and returns true for it, and it loads the pixels, not
            // only the size; here any data that does not start like a PNG returns false.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Unity returns null when no shader has that name; this stub always returns a new shader
        /// that carries the name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public partial class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; }
    }

    public struct CharacterInfo
    {
        public int index;
        public int advance { get; set; }
    }

    public partial class Font : Object
    {
        Material m_Material = new Material();

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            Font f = new Font();
            f.name = fontname;
            return f;
        }

        /// <summary>
        /// Empty in this stub, so nothing is rendered into the font texture, unlike Unity.
        /// </summary>
        public void RequestCharactersInTexture(string characters)
        {
        }
    }

    public partial class Renderer : Component
    {
        Material m_SharedMaterial = new Material();

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        /// <summary>
        /// Gives the same object as sharedMaterial, so changes reach every renderer that holds it;
        /// Unity's material getter first makes a copy for this renderer.
        /// </summary>
        public Material material
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        static readonly List<Renderer> all = new List<Renderer>();
        bool m_Seen;

        public Renderer()
        {
            all.Add(this);
        }

        public bool isVisible
        {
            get { return m_Seen; }
        }

        // After the frame's scripts, as the player draws: each renderer that came into a camera's
        // view or left it hears so.
        internal static void UpdateVisibility()
        {
            all.RemoveAll(r => r.destroyed);
            List<Camera> cameras = Camera.Looking();
            foreach (Renderer r in all.ToArray())
            {
                // Only the transform's position has to fall inside a camera's screen rectangle,
                // whereas Unity tests the renderer's bounds.
                bool seen = r.enabled && !r.m_GameObject.isAsset && r.m_GameObject.activeInHierarchy && cameras.Exists(c => c.Sees(r.transform.position));
                if (seen != r.m_Seen)
                {
                    r.m_Seen = seen;
                    Messages.Send(r.m_GameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
            }
        }
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public partial class ParticleSystemRenderer : Renderer
    {
    }

    public partial class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop only flip isPlaying; no particles are emitted or cleared, and child
        /// systems are left as they are, unlike Unity.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public partial class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Always reports success; Unity returns false when there is no clip it can play.
        /// </summary>
        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public partial class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, int> integers = new System.Collections.Generic.Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return integers.TryGetValue(name, out value) ? value : 0;
        }
    }

    public partial class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
    }

    public sealed partial class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed partial class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.LiveObjects())
                {
                    // A disabled Camera on an active, tagged object is still returned here, while
                    // Unity's Camera.main only returns an enabled camera.
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                    {
                        Camera c = (Camera)go.FindComponent(typeof(Camera));
                        if (c != null)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 1f;

        static readonly List<Camera> all = new List<Camera>();

        public Camera()
        {
            all.Add(this);
        }

        // The cameras that draw: enabled, on an active object of the scene.
        internal static List<Camera> Looking()
        {
            all.RemoveAll(c => c.destroyed);
            return all.FindAll(c => c.enabled && !c.m_GameObject.isAsset && c.m_GameObject.activeInHierarchy);
        }

        internal bool Sees(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
        }

        // An orthographic camera over the fixed screen: one world unit is orthographicSize*2 / height pixels.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (orthographicSize * 2f);
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x * pixelsPerUnit + Screen.width / 2f, local.y * pixelsPerUnit + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(position);
            return new Ray(origin, transform.rotation * new Vector3(0f, 0f, 1f));
        }
    }
}
