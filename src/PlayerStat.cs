/*
 * Adds one entry to a string dictionary on Awake and logs the value read back through TryGetValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStat : MonoBehaviour
{
    GameManager gm;
    public Dictionary<string, string> dic = new Dictionary<string, string>();

    void Awake()
    {
        gm = GameManager.instance;
        dic.Add("a", "77");

        string hi;
        dic.TryGetValue("a", out hi);
        Debug.Log(hi);
    }

}
