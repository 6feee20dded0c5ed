/*
 * Plays sounds through a static instance. PlayAudio loads the clip from Resources/Sounds by path
 * on every call and plays it only while sound is on.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource audioPerkBasic;
    public AudioSource audioPerkSkill;

    private void Awake()
    {
        instance = this;
    }

    public void PlayAudio(AudioSource audio, string soundPath)
    {
        if (GameManager.instance.om.isSoundOn)
        {
            audio.clip = Resources.Load<AudioClip>(string.Format("Sounds/{0}", soundPath));
            audio.Play();
        }
    }
}
