/*
 * Serializable entry pairing an Item_Kind with an integer ea.
 */
using UnityEngine;

[System.Serializable]
public class Shop_Item {
    public Item_Kind kind;
    public int ea;
}
