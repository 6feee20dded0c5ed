using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a fixed text message through the game manager when clicked.
/// </summary>
public class Click_Message : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// 버튼을 눌렀을때 띄우는 텍스트 메시지
    /// </summary>
    public string message;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Needs GameManager.instance to exist at click time.
        GameManager.instance.mm.Pop_Message(message);    
    }
}
