// Stand-in for uGUI's Graphic: nothing is drawn; it keeps the colour and size the code sets.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        // A UI object's transform is a RectTransform.
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        void Awake()
        {
            gameObject.AddComponent<RectTransform>();
        }

        public virtual void SetNativeSize()
        {
        }

        // Fades only the drawn tint, which nothing here shows; color is left as it is.
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
        }
    }
}
