using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the sound at sound_path through the game manager when clicked.
/// </summary>
public class Click_Sound : MonoBehaviour,IPointerClickHandler
{
    /// <summary>
    /// 버튼을 눌렀을때 출력할 사운드 파일의 경로
    /// </summary>
    public string sound_path;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Needs GameManager.instance to exist at click time.
        GameManager.instance.Play_SoundEff(sound_path);
    }
}
