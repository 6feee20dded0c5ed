// Stand-in for UnityEngine.UI's layout and effect components (GridLayoutGroup,
// ContentSizeFitter, Shadow) and Dropdown: they hold values; nothing is laid out or drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
    }

    public class ContentSizeFitter : MonoBehaviour
    {
    }

    public class Shadow : MonoBehaviour
    {
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
    }
}
