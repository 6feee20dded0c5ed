/*
 * A single skin slot in the skin list. Select records this slot as the manager's selection, moves
 * the marker for its skin type onto the slot and refreshes the manager's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordSkin : MonoBehaviour
{
    public SwordSkinManager ssm;
    public int num;
    public int have;
    public string skin_name;
    public string skin_id;
    public int cost;
    public int stat;
    public Image img_icon;
    public Sword_Skin_Type st;

    public void Select()
    {
        ssm.select_skin = num;
        ssm.now_skin = this;
        switch (st)
        {
            case Sword_Skin_Type.none:
                ssm.obj_check.transform.localPosition = transform.localPosition;
                // The type is set on selection, not only on equip, so the manager's
                // current_skin_type follows the last selected slot.
                ssm.current_skin_type = (int)Sword_Skin_Type.none;
                break;
            case Sword_Skin_Type.rift:
                ssm.obj_check_rift.transform.localPosition = transform.localPosition;
                ssm.current_skin_type = (int)Sword_Skin_Type.rift;
                break;
            case Sword_Skin_Type.epic:
                ssm.objSelectEpic.transform.localPosition = transform.localPosition;
                ssm.current_skin_type = (int)Sword_Skin_Type.epic;
                break;
        }
        ssm.Refresh();
    }
}
