/*
 * Manages one job tree (str, dex or wis) of Job items. Load sets up each item, restores its saved
 * level and sums the levels into total_lv, and Refresh redraws the panel for the selected item.
 * LvUp spends one job point from gm.jm and raises the selected item. Count_Stat then recalculates
 * the GameManager stat that item affects, and Refresh shows the new text. total_lv gates items by
 * require_lv and lights one progress line per ten levels. gm.Language returns its text through
 * gm.output, so the order of those calls matters.
 */
using UnityEngine;
using UnityEngine.UI;


public class JobKind : MonoBehaviour
{
    private GameManager gm;
    public JobType jt;
    public Image img_icon;
    public Text txt_item_info,txt_lv,txt_item_name;
    public Job current_item;
    public Job[] item;
    int select_num_;
    public int select_num
    {
        get { return select_num_; }
        set { select_num_ = value; }
    }
    public Image[] img_line;
    public string item_savename;
    public string img_path;
    /// <summary>
    /// This is the sum of item levels in this tree. JobManager's Reset_Jp zeroes it directly.
    /// </summary>
    public int total_lv;
	/// <summary>
	/// This is set only at the end of Load, so Count_Stat does nothing before the items are loaded.
	/// </summary>
	bool active_count;
    string current_item_name, current_item_stat;
    void Awake()
    {
        gm = GameManager.instance;
        Load();
    }
    public void Load()
    {
        for (int i = 0; i < item.Length; i++)
        {
            // Each item's cap and save key are set before its level is assigned, because the
            // Job.lv setter clamps with max_lv and saves under lv_savename. The keys are
            // item_savename plus the index.
            item[i].max_lv = 10;
            item[i].num = i;
            // Sprites load from img_path plus the index, which is the same path Refresh uses for
            // the large icon.
            item[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(img_path + i);
            item[i].lv_savename = item_savename + i;
            if (!PlayerPrefs.HasKey(item[i].lv_savename)) { PlayerPrefs.SetInt(item[i].lv_savename, 0); }
            item[i].lv = PlayerPrefs.GetInt(item[i].lv_savename);
            total_lv += item[i].lv;
        }
        // When nothing is selected, item 0 becomes current, and that also runs Refresh for it.
        if (current_item == null) { item[0].Select(); }
		active_count = true;
    }
    public void Refresh()
    {
        img_icon.sprite = Resources.Load<Sprite>(img_path + current_item.num);
        // gm.Language leaves its result in gm.output. The name is copied out before the second
        // call replaces output with the info text used below.
        switch (jt)
        {
            case JobType.str:
                gm.Language(gm.ep.language_data_job_str_name, current_item.num);
                current_item_name = gm.output;
                gm.Language(gm.ep.language_data_job_str_info, current_item.num);
                break;
            case JobType.dex:
                gm.Language(gm.ep.language_data_job_dex_name, current_item.num);
                current_item_name = gm.output;
                gm.Language(gm.ep.language_data_job_dex_info, current_item.num);
                break;
            case JobType.wis:
                gm.Language(gm.ep.language_data_job_wis_name, current_item.num);
                current_item_name = gm.output;
                gm.Language(gm.ep.language_data_job_wis_info, current_item.num);
                break;
        }
        Load_Stat();
        // At this point gm.output still holds the info text from the switch.
        txt_item_info.text = current_item_name + "\n\n" + gm.output + "\n" + current_item_stat;
        txt_lv.text = string.Format("Lv{0}", current_item.lv);
        for (int i = 0; i < img_line.Length; i++)
        {
            img_line[i].color = new Color(0.37f, 0.37f, 0.37f);
        }
        for (int i = 0; i < total_lv / 10; i++)
        {
            if (i < img_line.Length)
            {
                img_line[i].color = Color.white;      
            }
        }
        for (int i = 0; i < item.Length; i++)
        {
            // Items whose require_lv is above total_lv are tinted gray. LvUp refuses them by the
            // same test.
            if (total_lv < item[i].require_lv)
            {
                item[i].GetComponent<Image>().color = Color.gray;
            }
            else
            {
                item[i].GetComponent<Image>().color = Color.white;
            }
        }
        // The tree total is also shown on the JobManager label for this type.
        switch(jt)
        {
            case JobType.str:
                gm.jm.txt_str_lv.text = string.Format("{0}", total_lv);
                break;
            case JobType.dex:
                gm.jm.txt_dex_lv.text = string.Format("{0}", total_lv);
                break;
            case JobType.wis:
                gm.jm.txt_wis_lv.text = string.Format("{0}", total_lv);
                break;
        }
    }
    public void LvUp()
    {
        // A level-up needs a free job point, the item below its cap, and enough total levels in
        // this tree.
        if (gm.jm.jp > 0)
        {
            if (current_item.lv < current_item.max_lv)
            {
                if (total_lv >= current_item.require_lv)
                {
                    gm.jm.jp--;
                    current_item.lv += 1;
                    // total_lv is kept in step here by hand, not recomputed from the items.
                    total_lv++;
                    // Count_Stat runs after the level rises, so the recalculations read the new
                    // level.
                    Count_Stat();

                    Refresh();
                    gm.cloud.SaveData();
                    // For wis item 5, Run_Job_Wis_5 runs only on reaching level 1, while
                    // Count_Job_Wis_5 runs on every level.
                    if (jt == JobType.wis && current_item.num == 5)
                    {
                        if (current_item.lv == 1)
                        {
                            gm.Run_Job_Wis_5();
                        }
                        gm.Count_Job_Wis_5();
                    }
                }
            }
        }
    }

    public void Count_Stat()
    {
        // Items with no case here trigger no recalculation, for example str 4 or dex 2. str 2 and
        // wis 5 have explicit empty cases.
        if (active_count)
        {
            switch (jt)
            {
                case JobType.str:
                    switch (current_item.num)
                    {
                        case 0:
                            gm.Count_Attack_Power();
                            break;
                        case 1:
                            gm.Count_Attack_Power();
                            break;
                        case 2:
                            break;
                        case 3:
                            gm.st_swordsmanship.Refresh();
                            break;
                        case 6:
                            gm.st_swordsmanship.Refresh();
                            break;
                    }
                    break;
                case JobType.dex:
                    switch (current_item.num)
                    {
                        case 0:
                            gm.bhm.Refresh_Mob_Hp();
                            break;
                        case 1:
                            gm.Count_Dash_Attack_Power();
                            break;
                        case 5:
                            gm.Count_Attack_Power();
                            break;
                        case 6:
                            gm.Count_Critical_Chance();
                            break;
                        case 7:
                            gm.Count_Attack_Power();
                            break;
                    }
                    break;
                case JobType.wis:
                    switch (current_item.num)
                    {
                        case 0:
                            gm.Count_SoulAtk();
                            break;
                        case 1:
                            gm.Count_Get_Soul();
                            break;
                        case 2:
                            gm.Count_Attack_Power();
                            break;
                        case 5:
                            break;
                        case 6:
                            gm.Count_SoulAttack_Charge();
                            break;
                        case 7:
                            gm.Count_SoulAtk_Crit_Chance();
                            break;
                    }
                    break;
            }
        }
    }
    public void Load_Stat()
    {
        // Reads the row of gm.ep.data_job at the item's current level, so the table needs a row
        // for every level from 0 to max_lv (10). The prefix is set per item: str 3 and dex 0 show
        // a minus sign, dex 3 shows no sign, and str 1 and wis 3 show no percent. N0 prints a
        // whole number with group separators.
        switch (jt)
        {
            case JobType.str:
                switch (current_item.num)
                {
                    case 0:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_0);
                        break;
                    case 1:
                        current_item_stat = string.Format("+{0:N0}", gm.ep.data_job[current_item.lv].job_str_1);
                        break;
                    case 2:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_2);
                        break;
                    case 3:
                        current_item_stat = string.Format("-{0:N0}%", gm.ep.data_job[current_item.lv].job_str_3);
                        break;
                    case 4:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_4);
                        break;
                    case 5:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_5);
                        break;
                    case 6:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_6);
                        break;
                    case 7:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_str_7);
                        break;
                }
                break;
            case JobType.dex:
                switch (current_item.num)
                {
                    case 0:
                        current_item_stat = string.Format("-{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_0);
                        break;
                    case 1:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_1);
                        break;
                    case 2:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_2);
                        break;
                    case 3:
                        current_item_stat = string.Format("{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_3);
                        break;
                    case 4:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_4);
                        break;
                    case 5:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_5);
                        break;
                    case 6:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_6);
                        break;
                    case 7:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_dex_7);
                        break;
                }
                break;
            case JobType.wis:
                switch (current_item.num)
                {
                    case 0:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_0);
                        break;
                    case 1:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_1);
                        break;
                    case 2:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_2);
                        break;
                    case 3:
                        current_item_stat = string.Format("+{0:N0}", gm.ep.data_job[current_item.lv].job_wis_3);
                        break;
                    case 4:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_4);
                        break;
                    case 5:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_5);
                        break;
                    case 6:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_6);
                        break;
                    case 7:
                        current_item_stat = string.Format("+{0:N0}%", gm.ep.data_job[current_item.lv].job_wis_7);
                        break;
                }
                break;
        }
    }
}
