/*
 * Caches the GameManager singleton in a field when the component wakes.
 */
using UnityEngine;

public class FollowerManager : MonoBehaviour
{
    GameManager gm;
    
    void Awake()
    {
        gm = GameManager.instance;
    }
    
}
