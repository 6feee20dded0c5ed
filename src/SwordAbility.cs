/*
 * Holds the UI references and localized name and info text for one sword ability row.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordAbility : MonoBehaviour
{
    public Image img_icon;
    public Text txt_lv;
    public Text txt_name;

    public Text[] txt_info;

    public GameObject obj_locker;

    public string item_name;
    public string item_info;
}
