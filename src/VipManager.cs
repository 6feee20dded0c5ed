/*
 * Caches the GameManager singleton in Awake and does nothing else.
 */
using UnityEngine;

public class VipManager : MonoBehaviour {

    //
    // Member Variables
    //
    GameManager gm;
    
    //
    // Unity Methods
    //
    private void Awake()
    {
        gm = GameManager.instance;
    }
}
