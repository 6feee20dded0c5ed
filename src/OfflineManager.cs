/*
 * Caches GameManager.instance in Awake and receives the application focus, pause and quit
 * callbacks that Unity invokes by name.
 */
using UnityEngine;

public class OfflineManager : MonoBehaviour
{
    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;
    }

    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
        }
    }

    void OnApplicationPause(bool pause)
    {
    }

    void OnApplicationQuit()
    {
    }

    void Save_Current_Time()
    {
    }

    void Count_Passed_Time()
    {
    }
}
