/*
 * Turns the ego sword level into a number of ability rows and adds up the seven stat columns of
 * each row from game data. Each column's level and summed bonus are shown on a fixed set of UI
 * rows. Start sizes the level array, lays out the rows and runs Refresh once. Each later Refresh
 * rebuilds every sum from zero and then asks GameManager to recount attack power. For most columns
 * the plain fields hold the values after division by 10, while the total_ fields keep the raw sums
 * used for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordAbilityManager : MonoBehaviour
{
    public int ability_lv;
    int[] stat_lv;
    public Image img_base;
    public SwordAbility[] sa;
    public SwordAbility[] total_sa;

    // total
    public int atk_boost;
    public int atk_bonus;
    public int crit_mult;
    public int tap_soul;
    public int drop_soul;
    public int soul_atk;
    public int dash_atk;

    // describe
    public int total_atk_boost;
    public int total_atk_bonus;
    public int total_crit_mult;
    public int total_tap_soul;
    public int total_drop_soul;
    public int total_soul_atk;
    public int total_dash_atk;

    bool active_counter;

    GameManager gm;

    void Start()
    {
        gm = GameManager.instance;

        // stat_lv is indexed by ability column 0 to 6 but sized from total_sa, so total_sa needs
        // at least seven entries.
        stat_lv = new int[total_sa.Length];

        for (int a = 0; a < sa.Length; a++)
        {
            // Stacks the rows 50 units apart going down: index 2 sits at y = -100.
            sa[a].transform.localPosition = new Vector3(0, -50 * a, 0);
        }

        Refresh();
        // Set after the first Refresh so that call skips Count_Attack_Power; later Refresh calls
        // run it.
        active_counter = true;
    }

    public void Refresh()
    {
        // Integer division: an ego sword level of 14 gives 2 ability rows, and levels 0 to 4 give
        // none.
        ability_lv = gm.swm.ego_sword_lv / 5;

        atk_boost = 0;
        atk_bonus = 0;
        crit_mult = 0;
        tap_soul = 0;
        drop_soul = 0;
        soul_atk = 0;
        dash_atk = 0;

        total_atk_boost = 0;
        total_atk_bonus = 0;
        total_crit_mult = 0;
        total_tap_soul = 0;
        total_drop_soul = 0;
        total_soul_atk = 0;
        total_dash_atk = 0;

        for (int a = 0; a < stat_lv.Length; a++)
        {
            stat_lv[a] = 0;
        }

        RectTransform img_rect = img_base.GetComponent<RectTransform>();
        // Height is 50 per row plus one extra row, so 2 rows give 150.
        img_rect.sizeDelta = new Vector2(200, 50 * (ability_lv + 1));
        img_rect.localPosition = new Vector3(0, 9000, 0);

        for (int a = 0; a < ability_lv; a++)
        {
            // Rows past the length of the skin array are skipped even when the level allows them.
            if (a < gm.skm.skin.Length)
            {
                int count_lv = 0;

                for (int b = 0; b < 7; b++)
                {
                    // Only positive entries count, and each one raises that column's level by one.
                    int stat = gm.ep.data_sword_ability[a].ability[b];

                    if (stat > 0)
                    {
                        switch (b)
                        {
                            case 0:
                                // Columns 0 and 2 to 5 add value divided by 10 (integer division)
                                // to the applied field, while the total keeps the raw number. For
                                // example, 25 adds 2 here and 25 to total_atk_boost.
                                atk_boost += stat / 10;
                                total_atk_boost += stat;
                                break;
                            case 1:
                                atk_bonus += stat;
                                total_atk_bonus += stat;
                                break;
                            case 2:
                                crit_mult += stat / 10;
                                total_crit_mult += stat;
                                break;
                            case 3:
                                tap_soul += stat / 10;
                                total_tap_soul += stat;
                                break;
                            case 4:
                                drop_soul += stat / 10;
                                total_drop_soul += stat;
                                break;
                            case 5:
                                soul_atk += stat / 10;
                                total_soul_atk += stat;
                                break;
                            case 6:
                                dash_atk += stat;
                                total_dash_atk += stat;
                                break;
                        }

                        stat_lv[b]++;
                        count_lv++;
                    }

                    if (count_lv >= 2)
                    {
                        count_lv = 0;
                    }
                }
            }
        }

        // ability lv
        for (int a = 0; a < total_sa.Length; a++)
        {
            // Language_Changer writes each row's localized name and info into the SwordAbility
            // fields before the info lines below read item_info.
            total_sa[a].txt_lv.text = "Lv " + stat_lv[a];

            gm.Language_Changer(gm.ep.ld_sword_ability_name, a, ref total_sa[a].item_name);
            total_sa[a].txt_name.text = total_sa[a].item_name;
            gm.Language_Changer(gm.ep.ld_sword_ability_info, a, ref total_sa[a].item_info);
        }

        // atk
        total_sa[0].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_atk_mult");
        // N0 groups thousands with no decimals, so 1234 shows as +1,234% under a culture that uses
        // commas.
        total_sa[0].txt_info[0].text = total_sa[0].item_info + $" +{total_atk_boost:N0}%";

        // atk_bonus
        total_sa[1].img_icon.sprite = Resources.Load<Sprite>("Icon/player_stat_swordsmanship");
        gm.nc.Changer(total_sa[1].item_info + " +", total_atk_bonus, total_sa[1].txt_info[0]);

        // crit
        total_sa[2].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_crit_mult");
        total_sa[2].txt_info[0].text = total_sa[2].item_info + " +" + total_crit_mult + "%";
        // tap_soul
        total_sa[3].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_tap_soul");
        total_sa[3].txt_info[0].text = total_sa[3].item_info + " +" + total_tap_soul + "%";
        // drop_soul
        total_sa[4].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_drop_soul");
        total_sa[4].txt_info[0].text = total_sa[4].item_info + " +" + total_drop_soul + "%";
        // soul_atk
        total_sa[5].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_ability_soulatk_mult");
        total_sa[5].txt_info[0].text = total_sa[5].item_info + " +" + total_soul_atk + "%";
        // dash_atk
        total_sa[6].img_icon.sprite = Resources.Load<Sprite>("Icon/player_stat_atk_speed");
        total_sa[6].txt_info[0].text = total_sa[6].item_info + " +" + total_dash_atk + "%";

        if (active_counter)
        {
            gm.Count_Attack_Power();
        }
    }
}
