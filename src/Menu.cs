using UnityEngine;

/// <summary>
/// A window with tabs: opening one tab window closes the others.
/// </summary>
public class Menu : MonoBehaviour
{
    public GameObject[] windows;

    public void Open_Menu(GameObject window)
    {
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i].SetActive(windows[i] == window);
        }
    }

    public void Close_All_Windows()
    {
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i].SetActive(false);
        }
    }
}
