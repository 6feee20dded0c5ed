/*
 * Only caches the GameManager singleton in Awake and has no other behavior.
 */
using UnityEngine;

public class AutoSoulManager : MonoBehaviour
{
    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;
    }
}
