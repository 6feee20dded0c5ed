/*
 * Serializable arrays of mob codes, names and dead colors, with no logic.
 */
using UnityEngine;

[System.Serializable]  
public class MobInfo
{
    public string[] mob_code;
    public string[] mob_name;
    public Color[] dead_color;
}
