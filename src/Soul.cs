/*
 * Serializable record holding two cost values stored as strings.
 */
using UnityEngine;

[System.Serializable]
public class Soul
{
    public string sword_lvup_cost;
    public string tap_soul_cost;
}
