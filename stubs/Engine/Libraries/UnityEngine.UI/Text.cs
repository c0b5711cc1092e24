// Stand-in for uGUI's Text: the string and the layout settings the code gives it.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;

        public Font font { get; set; }

        public TextAnchor alignment { get; set; }

        public int resizeTextMaxSize { get; set; } = 40;

        public bool resizeTextForBestFit { get; set; }
    }
}
