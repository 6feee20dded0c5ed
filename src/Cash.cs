/*
 * Holds one shop entry's display and price data, and on Awake loads the sprite at
 * Resources/Icon/<img_code> into its menu's icon.
 */
using UnityEngine;

public class Cash : MonoBehaviour {
    public Menu_Default menu;
    public string img_code;
    public string head;
    public string info;
    public int cost;
    public int amount;

    private void Awake()
    {
        menu.img_icon.sprite = Resources.Load<Sprite>("Icon/" + img_code);
    }
}
