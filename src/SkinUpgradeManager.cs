/*
 * Initializes every SkinUpgrade in Awake. Each one gets GameManager, its index, a save key of
 * "skin_upgrade_lv_" plus its Skin_Type name, and localized name and info text by index, then runs
 * its own Setting.
 */
using UnityEngine;

public class SkinUpgradeManager : MonoBehaviour {

    public string skin_upgrade_lv_savename;

    public SkinUpgrade[] skin_upgrade;

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;
        skin_upgrade_lv_savename = "skin_upgrade_lv_";
        Setting();
    }

    private void Setting()
    {
        // Array order matters, since SkinManager reads slots 0, 1 and 2 as helmet, costume and
        // back.
        for (int i = 0; i < skin_upgrade.Length; i++)
        {
            skin_upgrade[i].gm = gm;
            skin_upgrade[i].num = i;
            skin_upgrade[i].lv_savename = skin_upgrade_lv_savename + skin_upgrade[i].st;
            gm.Language_Changer(gm.ep.ld_rift_shop_name, i, ref skin_upgrade[i].str_name);
            gm.Language_Changer(gm.ep.ld_rift_shop_info, i, ref skin_upgrade[i].str_info);
            skin_upgrade[i].Setting();
        }
    }
}
