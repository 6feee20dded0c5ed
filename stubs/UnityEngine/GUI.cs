// Stand-in for UnityEngine's IMGUI (GUILayout, GUIStyle, RectOffset): calls compile and do
// nothing; the host never calls OnGUI.
namespace UnityEngine
{
    public class RectOffset
    {
        /// <summary>
        /// The four sizes are dropped; Unity's RectOffset keeps them as left, right, top and
        /// bottom.
        /// </summary>
        public RectOffset(int left, int right, int top, int bottom)
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public bool stretchWidth;
        public bool stretchHeight;
        public TextAnchor alignment;
        public RectOffset margin;
        public RectOffset border;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void FlexibleSpace()
        {
        }

        public static void Space(float pixels)
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return text;
        }

        // Nothing is clicked.
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return false;
        }

        public static GUILayoutOption Width(float width)
        {
            // The width is dropped, as it is by ExpandWidth and ExpandHeight below; Unity's layout
            // options carry the value they are given.
            return new GUILayoutOption();
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption ExpandHeight(bool expand)
        {
            return new GUILayoutOption();
        }
    }
}
