/*
 * Fills a set of UI Text components with localized strings in Awake. The ct value picks one table
 * from GameManager.instance.ep, then element i of txt_content gets row i of that table through
 * gm.Language_Changer, with the result also kept in str_content. Empty slots in txt_content are
 * skipped, which lets a row be left out without shifting the others.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class Language_Setter_v2 : MonoBehaviour
{
    private GameManager gm;
    private List<Language_Data> ld;
    /// <summary>
    /// Rebuilt in Awake at the length of txt_content, so it is hidden from the inspector; any value
    /// set there would be replaced.
    /// </summary>
    [HideInInspector]
    public string[] str_content;
    public content_type ct;
    public Text[] txt_content;

    /// <summary>
    /// Inspector choice of table; the names mirror the ep fields that the switch in Awake maps them
    /// to, for example bounty_mob to ld_dungeon_bounty_mob.
    /// </summary>
    public enum content_type
    {
        none,
        sword_skin_btn,
        sword_skill_btn,
        shop_category,
        player_category,
        sword_category,
        magicate_menu,
        magicate_box_name,
        magicate_box_info,
        shop_usable_name,
        shop_usable_info,
        shop_ruby_name,
        shop_ruby_info,
        shop_tool_name,
        shop_tool_info,
        rebirth,
        option,
        option_detail,
        slave_category,
        ruby_changer,
        dungeon_category,
        dungeon_info,
        dungeon_contract_name,
        dungeon_contract_info,
        sword_stat_category,
        shop_vip,
        bounty_mob,
        bounty_badge_name,
        bounty_badge_info,
        epicSword
    }
    void Awake()
    {
        gm = GameManager.instance;
        // Only the table changes between cases; the row index comes from the slot position in
        // txt_content.
        switch (ct)
        {
            case content_type.sword_skin_btn : ld = gm.ep.ld_sword_skin_btn;break;
            case content_type.shop_category: ld = gm.ep.ld_shop_category; break;
            case content_type.player_category: ld = gm.ep.ld_player_category; break;
            case content_type.sword_category: ld = gm.ep.ld_sword_category; break;
            case content_type.magicate_menu: ld = gm.ep.ld_magicate_menu; break;
            case content_type.magicate_box_name: ld = gm.ep.ld_magicate_box_name; break;
            case content_type.magicate_box_info: ld = gm.ep.ld_magicate_box_info; break;
            case content_type.shop_usable_name: ld = gm.ep.ld_shop_usable_name; break;
            case content_type.shop_usable_info: ld = gm.ep.ld_shop_usable_info; break;
            case content_type.shop_ruby_name: ld = gm.ep.ld_shop_ruby_name; break;
            case content_type.shop_ruby_info: ld = gm.ep.ld_shop_ruby_info; break;
            case content_type.shop_tool_name: ld = gm.ep.ld_shop_tool_name; break;
            case content_type.shop_tool_info: ld = gm.ep.ld_shop_tool_info; break;
            case content_type.rebirth: ld = gm.ep.ld_rebirth; break;
            case content_type.option: ld = gm.ep.ld_option_name; break;
            case content_type.option_detail: ld = gm.ep.ld_option_detail; break;
            case content_type.slave_category: ld = gm.ep.ld_slave_category; break;
            case content_type.ruby_changer: ld = gm.ep.ld_ruby_change; break;
            case content_type.dungeon_category: ld = gm.ep.ld_dungeon_category; break;
            case content_type.dungeon_info: ld = gm.ep.ld_dungeon_info; break;
            case content_type.dungeon_contract_name: ld = gm.ep.ld_dungeon_contract_name; break;
            case content_type.dungeon_contract_info: ld = gm.ep.ld_dungeon_contract_info; break;
            case content_type.sword_stat_category: ld = gm.ep.ld_sword_stat_category; break;
            case content_type.shop_vip: ld = gm.ep.ld_shop_vip; break;
            case content_type.bounty_mob: ld = gm.ep.ld_dungeon_bounty_mob; break;
            case content_type.bounty_badge_name: ld = gm.ep.ld_dungeon_bounty_badge_name; break;
            case content_type.bounty_badge_info: ld = gm.ep.ld_dungeon_bounty_badge_info; break;
            case content_type.epicSword : ld = gm.ep.ld_epicSword; break;
        }


        // Same length as txt_content so indices line up. With three slots and slot 1 empty, rows 0
        // and 2 are fetched and str_content[1] stays null.
        str_content = new string[txt_content.Length];

        for (int i = 0; i < txt_content.Length; i++)
        {
            // A null slot is skipped but still uses up its index, so the next slot reads the next
            // row, not the skipped one.
            if(txt_content[i] != null)
            {
                gm.Language_Changer(ld, i, ref str_content[i]);
                txt_content[i].text = str_content[i];
            }
        }
    }


}
