/*
 * Each time this object is enabled, it runs the game manager's resetter and plays the door_closed
 * sound.
 */
using UnityEngine;

public class Loading_Door : MonoBehaviour {

	void OnEnable ()
    {
        Start_Reset();
	}

    public void Start_Reset()
    {
       
        GameManager.instance.resetter.Reset();

        GameManager.instance.Play_SoundEff("door_closed");
    }
}
