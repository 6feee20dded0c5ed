/*
 * Plays the named sound effect through GameManager each time this object is enabled.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {

    public string sound_name;

    private void OnEnable()
    {
        GameManager.instance.Play_SoundEff(sound_name);
    }
}
