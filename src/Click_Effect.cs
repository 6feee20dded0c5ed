using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Replays a shared effect object at this button's position when it is clicked.
/// </summary>
public class Click_Effect : MonoBehaviour,IPointerClickHandler
{

    /// <summary>
    /// 이펙트 오브젝트의 오리지널 사이즈
    /// </summary>
    Vector3 size_origin;

    /// <summary>
    /// 이펙트 오브젝트가 있는 버튼의 사이즈 수치
    /// 
    /// </summary>
    public int size;

    /// <summary>
    /// 버튼 오브젝트
    /// </summary>
    GameObject btn;

    /// <summary>
    /// 이펙트 오브젝트
    /// </summary>
    public GameObject obj_effect;

    /// <summary>
    /// Captures the effect's scale before any click changes it, so OnDisable can restore it.
    /// </summary>
    private void Awake()
    {
        size_origin = obj_effect.transform.localScale;
    }

    public void OnPointerClick(PointerEventData eventData)
    {   
        // Turning it off then on restarts the effect even if it is already playing.
        obj_effect.SetActive(false);
        obj_effect.SetActive(true);
        obj_effect.transform.position = transform.position;

        // A size of 0 keeps the current scale; any other value sets X and Y to size and Z to 1.
        if(size != 0)
        {
            obj_effect.transform.localScale = new Vector3(size, size, 1f);
        }
    }


    /// <summary>
    /// Undoes the resized scale so other buttons sharing the effect start from its original size.
    /// </summary>
    void OnDisable()
    {
        obj_effect.transform.localScale = size_origin;
    }
}
