using UnityEngine;

/// <summary>
/// Calls into the device's own app handling.
/// </summary>
public class NativeUtility
{
    public static readonly NativeUtility instance = new NativeUtility();

    public void QuitApp()
    {
        Application.Quit();
    }
}
