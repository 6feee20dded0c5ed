/*
 * Caches the GameManager singleton in Awake and prints a fixed message.
 */
using UnityEngine;

public class ValsalinBehaviour : MonoBehaviour
{
    public GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;
        print("Valsalin");
    }
}
