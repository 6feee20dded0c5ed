/*
 * Serializable pair of string fields for auto soul cost and production.
 */
using UnityEngine;

[System.Serializable]
public class Auto_Soul
{
    public string auto_soul_cost;
    public string auto_soul_produce;
}
