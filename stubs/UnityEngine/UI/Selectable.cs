// Stand-in for UnityEngine.UI's Selectable, Button and Toggle: values and the click event are
// kept; the host invokes onClick itself, and a click on a Toggle flips isOn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private Image targetImage;

        // The Image the selectable tints: the one on its object, as a UI button is made.
        public Image image
        {
            get
            {
                if (targetImage == null && gameObject != null)
                {
                    targetImage = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                }
                return targetImage;
            }
            set { targetImage = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn;

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }
}
