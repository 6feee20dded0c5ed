/*
 * Serializable wrapper holding an array of Shop_Item entries, with no logic.
 */
using UnityEngine;

[System.Serializable]
public class Shop_Items {
    public Shop_Item[] item;
}
