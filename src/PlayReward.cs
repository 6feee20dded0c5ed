/*
 * Drives one row of the play-achievement list. Setting, called from Awake, wires the UI children
 * by index, fills data_clear_line with this type's per-level targets from gm.ep and loads lv from
 * PlayerPrefs. Refresh compares the matching lifetime counter with the target for the current
 * level, draws the count and gauge, and sets clear once the target is reached. Get_Reward pays
 * rubies only while clear is set, then advances and stores the level, refreshes and requests a
 * cloud save. At max_lv the row shows MAX and CLEAR instead of a target.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class PlayReward : MonoBehaviour
{
    /// <summary>
    /// Selects which counter and which target column of the play reward table this row uses, and
    /// its level cap.
    /// </summary>
    public playreward_type type;

    public GameObject obj_item;
    public GameObject btn_reward;
    public Text txt_name;
    public Text txt_info;
    public Text txt_current_amount;
    public Text txt_reward;
    public Image img_gauge;


    public string item_name;
    public string item_info;
    /// <summary>
    /// PlayerPrefs key for this row's claimed level; rows sharing a key would share a level.
    /// </summary>
    public string lv_savename;

    /// <summary>
    /// Set by Refresh once the target is met and cleared only by Get_Reward, so it stays true
    /// across refreshes until the reward is claimed.
    /// </summary>
    public bool clear;
    public int lv;
    public int max_lv;

    /// <summary>
    /// Target for each level, indexed by lv, with one entry per row of data_playreward.
    /// </summary>
    public int[] data_clear_line;

    GameManager gm;

    void Awake()
    {
        gm = GameManager.instance;
        Setting();
    }

    /// <summary>
    /// Scratch values shared by every case in Refresh for the gauge fill and the displayed count.
    /// </summary>
    float gauge_float;
    int current_num;
    public void Get_Reward()
    {
        // Does nothing unless an earlier Refresh found the target met.
        if (clear)
        {
            gm.Play_SoundEff("Cash");
            // The reward is read at the current lv before the increment, so claiming level 0 pays
            // row 0's pr_reward.
            gm.ruby += gm.ep.data_playreward[lv].pr_reward;
                gm.mm.Get_Message(0, "Icon/ruby", gm.lm.ach_reward + " \n+" + gm.ep.data_playreward[lv].pr_reward);
           
            lv++;
            // The level is stored before Refresh, so the next target shows at once and survives a
            // restart.
            PlayerPrefs.SetInt(lv_savename, lv); 
            btn_reward.SetActive(false);
            clear = false;
            Refresh();
            // The cloud save is requested after the local level, rubies and display are updated.
            gm.cloud.SaveData();
        }
    }

    void Setting()
    {
        // Relies on a fixed child order under obj_item: 1 name, 2 info, 3 gauge holder (its child
        // 1 is the fill image, child 2 the amount text), 4 reward button (its child 1 is the
        // reward text).
        txt_name = obj_item.transform.GetChild(1).GetComponent<Text>();
        txt_info = obj_item.transform.GetChild(2).GetComponent<Text>();
        btn_reward = obj_item.transform.GetChild(4).gameObject;
        txt_reward = btn_reward.transform.GetChild(1).GetComponent<Text>();
        img_gauge = obj_item.transform.GetChild(3).transform.GetChild(1).GetComponent<Image>();
        txt_current_amount = obj_item.transform.GetChild(3).transform.GetChild(2).GetComponent<Text>();

        // 레벨별 목표량

        data_clear_line = new int[gm.ep.data_playreward.Count];
        // max_lv is reassigned on every pass with the same constant, so it ends as this type's
        // cap; a type with no case keeps its inspector cap and a zero-filled target array.
        for (int i = 0; i < gm.ep.data_playreward.Count; i++)
        {
            switch (type)
            {
                case playreward_type.touch:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_touch;
                    max_lv = 20;
                    break;
                case playreward_type.mob_kill:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_mob_kill;
                    max_lv = 20;
                    break;
                case playreward_type.play_time:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_play_time;
                    max_lv = 50;
                    break;
                case playreward_type.rebirth:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_rebirth;
                    max_lv = 50;
                    break;
                case playreward_type.quest:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_quest;
                    max_lv = 50;
                    break;
                case playreward_type.mail:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_mail;
                    max_lv = 50;
                    break;
                case playreward_type.skill:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_skill;
                    max_lv = 50;
                    break;
                case playreward_type.ruby_fly:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_ruby_fly;
                    max_lv = 50;
                    break;
                case playreward_type.potion:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_potion;
                    max_lv = 50;
                    break;
                case playreward_type.ads:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_ads;
                    max_lv = 50;
                    break;
                case playreward_type.boss_kill:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_boss_kill;
                    max_lv = 20;
                    break;
                case playreward_type.stage:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_stage;
                    max_lv = 50;
                    break;
                case playreward_type.swordsmanship:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_swordsmanship;
                    max_lv = 50;
                    break;
                case playreward_type.riftDungeon:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_rift;
                    max_lv = 40;
                    break;
                case playreward_type.dungeon:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_dungeon;
                    max_lv = 50;
                    break;
                case playreward_type.epicSwordGacha:
                    data_clear_line[i] = gm.ep.data_playreward[i].pr_epicgacha;
                    max_lv = 50;
                    break;
            }
        }
       

        // 세이브 파일이 없으면 0으로 세이브파일을 새롭게 만든다
        if (!PlayerPrefs.HasKey(lv_savename))
        {
            PlayerPrefs.SetInt(lv_savename, 0);
        }

        // 레벨을 할당함
        lv = PlayerPrefs.GetInt(lv_savename);


    }

    public void Refresh()
    {
        // lv also indexes data_clear_line and data_playreward here, so this branch relies on
        // max_lv not exceeding the table length.
        if(lv < max_lv)
        {
            txt_name.text = string.Format(item_name + " Lv.{0}", lv);
            // N0 adds group separators, so 12000 shows as 12,000 under an English culture.
            txt_info.text = string.Format(item_info + " x{0:N0}", data_clear_line[lv]);

        

        
           
            switch (type)
           {
                case playreward_type.touch:

                    int current_num_3;

                    // 누적 터치의 최대치를 20억으로 제한한다.
                    if (gm.info.total_touch > 2000000000)
                    {
                        // The cap keeps the value below int's maximum of 2,147,483,647, so it fits
                        // current_num_3.
                        current_num_3 = 2000000000;
                    }
                    else
                    {
                        current_num_3 = BigInteger.ToInt32(gm.info.total_touch);
                    }
                    txt_current_amount.text = string.Format("{0:N0}", current_num_3);
                    gauge_float = current_num_3;
                    if (current_num_3 >= data_clear_line[lv])
                    {
                       
                        clear = true;
                    }
                    break;
                case playreward_type.mob_kill:
                    txt_current_amount.text = string.Format("{0:N0}", gm.info.total_mob_kill);
                    gauge_float = gm.info.total_mob_kill;
                    if (gm.info.total_mob_kill >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.play_time:

                    // The target is in seconds and i counts whole hours. The minutes argument
                    // works out to target/60 - i*60, the minutes past the hour: a target of 5400
                    // gives i = 1 and 90 - 60 = 30, shown as 01 : 30 : 00 with seconds fixed at
                    // 00.
                    int i = data_clear_line[lv] / 3600;

                    txt_info.text = string.Format(item_info + " {1:00} : {0:00} : 00",
              -1 * (i * 60 - (data_clear_line[lv] / 60)),
              (data_clear_line[lv] / 3600));



                    // Same split for the current playtime, plus seconds from % 60: 3725 gives h =
                    // 1, minutes 62 - 60 = 2 and seconds 5, shown as 01 : 02 : 05.
                    int h = gm.dev_mgr.new_playtime / 3600;

                    txt_current_amount.text = string.Format("{2:00} : {0:00} : {1:00}",
                    -1 * (h * 60 - (gm.dev_mgr.new_playtime / 60)),
                    (gm.dev_mgr.new_playtime % 60),
                    (gm.dev_mgr.new_playtime / 3600));
                    gauge_float = gm.dev_mgr.new_playtime;
                    // The comparison uses raw seconds, so the formatting above has no effect on
                    // clearing.
                    if (gm.dev_mgr.new_playtime >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.rebirth:
                    // From here each case copies an int counter into current_num and compares it
                    // directly with the target.
                    current_num = gm.rebirth_mgr.rebirth_count;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.quest:
                    current_num = gm.info.total_quest_clear;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.mail:
                    current_num = gm.info.total_mail;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.skill:
                    current_num = gm.info.total_skill;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.ruby_fly:
                    current_num = gm.info.total_rubyfly;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.potion:
                    current_num = gm.info.total_potion;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.ads:
                    current_num = gm.info.total_ad_view;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.boss_kill:
                    current_num = gm.info.total_boss_kill;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.stage:
                    current_num = gm.info.total_stage;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.swordsmanship:
                    current_num = gm.st_swordsmanship.highest_lv;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.riftDungeon:
                    current_num = gm.rift_mgr.highest_rift_stage;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.dungeon:
                    current_num = gm.info.totalDungeonClear;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;
                case playreward_type.epicSwordGacha:
                    current_num = EpicSwordGachaManager.instance.totalGachaUseCount;
                    txt_current_amount.text = string.Format("{0:N0}", current_num);
                    gauge_float = current_num;
                    if (current_num >= data_clear_line[lv])
                        clear = true;
                    break;

            }

            // The int target is divided as a float here. Unity clamps fillAmount to 0..1, so a
            // counter past the target shows a full bar.
            img_gauge.fillAmount = gauge_float / data_clear_line[lv];

            // The button is only switched on here; within this class only Get_Reward hides it
            // again.
            if (clear)
            {
                btn_reward.SetActive(true);
                txt_reward.text = string.Format("{0}", gm.ep.data_playreward[lv].pr_reward);
            }
        }
        else if(lv >= max_lv)
        {
            // This branch shows no count and does not index data_clear_line at lv.
            txt_name.text = string.Format(item_name + " Lv.MAX");
            txt_info.text = string.Format(item_info);
            img_gauge.fillAmount = 1f;
            txt_current_amount.text = "CLEAR";
        }
    }
}
