/*
 * Keeps the integer cs in PlayerPrefs under the key "cs": every assignment through the property
 * saves at once, and Awake restores it, writing 0 first when no key exists.
 */
using UnityEngine;

public class TempleManager : MonoBehaviour
{
    GameManager gm;

    [SerializeField]
    private int _cs;
    public int cs
    {
        get { return _cs; }
        set { _cs = value; PlayerPrefs.SetInt("cs", cs); }
    }

    private void Awake()
    {
        gm = GameManager.instance;

        if (PlayerPrefs.HasKey("cs"))
        {
            cs = PlayerPrefs.GetInt("cs");
        }
        else
        {
            PlayerPrefs.SetInt("cs", 0);
            cs = PlayerPrefs.GetInt("cs");
        }
    }
}
