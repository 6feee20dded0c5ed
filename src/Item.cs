/*
 * UI references for one item row: name, info and cost texts, icon and cost-type image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public Text txt_name;
    public Text txt_info;
    public Text txt_cost;
    public Image img_icon;
    public Image img_cost_type;
}
