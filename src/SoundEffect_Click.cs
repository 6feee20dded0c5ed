/*
 * Hooks a listener onto the Button on the same object at Start and plays the named sound effect
 * through GameManager on every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffect_Click : MonoBehaviour {

    public string sound_name;

    Button btn;

    private void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        GameManager.instance.Play_SoundEff(sound_name);
    }
}
