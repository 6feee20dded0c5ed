// Stand-in for UnityEngine.UI's Text: keeps the text; nothing is laid out.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private const int LineHeight = 14;

        public string text = "";
        public bool supportRichText = true;

        // One line height per line of text.
        public float preferredHeight
        {
            get { return LineHeight * (text == null ? 1 : text.Split('\n').Length); }
        }
    }
}
