/*
 * Manages three daily quests drawn from ten types. Setting allocates the per-slot arrays and
 * PlayerPrefs keys and localizes the type names; Awake then either loads the saved slots or draws
 * new ones. Progress lives in count, indexed by quest type, and is written back per slot every few
 * seconds and on pause or quit. Reset_Quest picks three distinct types and zeroes all progress,
 * and Get_Reward pays a fixed ruby amount once per cleared slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DailyQuest : MonoBehaviour {

    public string[] quest_type_savename;
    public string[] quest_clear_savename;
    public string[] quest_count_savename;

    public int reward;
    public int quest_ea;
    public int quest_typ_ea;

    public daily_quest_type[] current_quest_type;  // 현재 퀘스트의 종류
    /// <summary>
    /// Maps each of the three slots to a quest type 0–9. count, data_quest_name and data_quest_goal
    /// are all indexed by that type, not by slot.
    /// </summary>
    public int[] current_type_num;
    public int[] current_quest_count;  // 기능별 현재 카운트
    public int[] current_quest_clear;

    public string[] data_quest_name;
    public int[] data_quest_goal;

    public Text[] txt_name;
    public Text[] txt_count;
    public Text[] txt_reward;
    public Image[] img_count_gauge;
    public GameObject[] btn_get_reward;

    public int current_reward_num { get; set; }

    GameManager gm;

    /// <summary>
    /// Progress per quest type, so other systems can increment a type's counter whether or not that
    /// type is currently drawn.
    /// </summary>
    public int[] count;

    private void Awake() {
        gm = GameManager.instance;

        // Must run first, because Load and Reset_Quest index the arrays and keys it creates.
        Setting();

        // The presence of the first slot's type key marks an earlier save.
        if(PlayerPrefs.HasKey(quest_type_savename[0])) {
            Load();
        }  else {
            Reset_Quest();
        }

        StartCoroutine(Cor_Save_Count());
    }

    private void Setting() {
        quest_ea = 3; // 일일 퀘스트 갯수
        quest_typ_ea = 10; // 현재 기능에 따른 퀘스트 타입의 총 갯수
        reward = 100;

        gm.Language_Changer(gm.ep.ld_ach_info,0,ref data_quest_name[0]);   // 던전
        gm.Language_Changer(gm.ep.ld_ach_info,1,ref data_quest_name[1]);   // 킬수
        gm.Language_Changer(gm.ep.ld_ach_info,10,ref data_quest_name[2]);  // 장비 판매
        gm.Language_Changer(gm.ep.ld_ach_info,4,ref data_quest_name[3]);   // 퀘스트 완료
        gm.Language_Changer(gm.ep.ld_ach_info,6,ref data_quest_name[4]);   // 상점 구매 횟수
        gm.Language_Changer(gm.ep.ld_ach_info,11,ref data_quest_name[5]);  // 환생 강화 횟수
        gm.Language_Changer(gm.ep.ld_ach_info,5,ref data_quest_name[6]);   // 발록 격파
        gm.Language_Changer(gm.ep.ld_ach_info,9,ref data_quest_name[7]);   // 장비 구매
        gm.Language_Changer(gm.ep.ld_ach_info,3,ref data_quest_name[8]);   // 장비 강화
        gm.Language_Changer(gm.ep.ld_ach_info,7,ref data_quest_name[9]);   // 펫 PvP 승리

        quest_type_savename = new string[quest_ea];
        quest_clear_savename = new string[quest_ea];
        quest_count_savename = new string[quest_ea];

        for (int i = 0; i < quest_ea; ++i) {
            quest_type_savename[i] = "daily_quest_type_" + i;      // 퀘스트 종류
            quest_clear_savename[i] = "daily_quest_clear_" + i; // 퀘스트 클리어 여부
            quest_count_savename[i] = "daily_quest_count_" + i; // 현재 퀘스트 카운트
        }

        current_type_num = new int[quest_ea];
        current_quest_type = new daily_quest_type[quest_ea];
        current_quest_count = new int[quest_ea];
        current_quest_clear = new int[quest_ea];
        count = new int[quest_typ_ea]; // 10
    }

    void Load() {
        for (int i = 0; i < quest_ea; ++i) {
            if (!PlayerPrefs.HasKey(quest_type_savename[i]))
                PlayerPrefs.SetInt(quest_type_savename[i], 0);
            current_type_num[i] = PlayerPrefs.GetInt(quest_type_savename[i]);
            // The stored int is cast straight to daily_quest_type and used as an index, so it must
            // stay within 0–9.
            current_quest_type[i] = (daily_quest_type)PlayerPrefs.GetInt(quest_type_savename[i]);

            txt_name[i].text = data_quest_name[PlayerPrefs.GetInt(quest_type_savename[i])];

            if (!PlayerPrefs.HasKey(quest_count_savename[i]))
                PlayerPrefs.SetInt(quest_count_savename[i], 0);
            // Restores progress into the type's counter; types not drawn keep the 0 they were
            // allocated with.
            count[current_type_num[i]] = PlayerPrefs.GetInt(quest_count_savename[i]);
            // 퀘스트 클리어 여부도
            if (!PlayerPrefs.HasKey(quest_clear_savename[i]))
                PlayerPrefs.SetInt(quest_clear_savename[i], 0);
            current_quest_clear[i] = PlayerPrefs.GetInt(quest_clear_savename[i]);
        }

        Refresh();
    }

    public void Refresh() {

        gm.cash_mgr.Refresh_Vip_Buff();

        for (int i = 0; i < quest_ea; ++i) {
            txt_count[i].text = string.Format("{0:N0}", count[current_type_num[i]]);
            txt_count[i].text += string.Format(" / {0:N0}", data_quest_goal[current_type_num[i]]);            
            // Gauge fill is progress over goal, e.g. 30 of 100 gives 0.3. Values past the goal
            // exceed 1, which Image.fillAmount clamps.
            img_count_gauge[i].fillAmount = ((float)count[current_type_num[i]]) / ((float)data_quest_goal[current_type_num[i]]);
            txt_reward[i].text = string.Format("{0}", reward);

            // A cleared slot shows CLEAR instead of its counts, and its reward button is left in
            // its current state.
            if (PlayerPrefs.GetInt(quest_clear_savename[i]) == 0) {
                if (count[current_type_num[i]] >= data_quest_goal[current_type_num[i]]) {
                    btn_get_reward[i].SetActive(true);
                } else {
                    btn_get_reward[i].SetActive(false);
                }
            } else {
                txt_count[i].text = "CLEAR";
            }
        }
        
    }

    /// <summary>
    /// Self-restarting autosave every 5 × time_mult scaled seconds.
    /// </summary>
    IEnumerator Cor_Save_Count() {
        yield return new WaitForSeconds(5 * gm.time_mult);
        Save_Count();
        StartCoroutine(Cor_Save_Count());
    }

    public void Save_Count() {
        for (int i = 0; i < quest_ea; ++i) {
            PlayerPrefs.SetInt(quest_count_savename[i], count[current_type_num[i]]);
        }
    }

    public void Reset_Quest() {
        // Rejection sampling: each later slot is redrawn until it differs from the earlier ones,
        // giving three distinct types out of 10.
        current_type_num = new int[3];

        current_type_num[0] = Random.Range(0, 10);
        current_type_num[1] = Random.Range(0, 10);

        while(current_type_num[0] == current_type_num[1]) {
            current_type_num[1] = Random.Range(0, 10);
        }

        current_type_num[2] = Random.Range(0, 10);

        while(current_type_num[0] == current_type_num[2] || current_type_num[1] == current_type_num[2]) {
            current_type_num[2] = Random.Range(0, 10);
        }
        
        for (int i = 0; i < quest_ea; ++i) {
            PlayerPrefs.SetInt(quest_type_savename[i], current_type_num[i]);
            PlayerPrefs.SetInt(quest_clear_savename[i], 0);
            PlayerPrefs.SetInt(quest_count_savename[i], 0);
        }

        // Zeroes all ten type counters, not only the drawn ones, before Load reads back the
        // freshly zeroed slots.
        for (int i = 0; i < count.Length; ++i) {
            count[i] = 0;
        }

        Load();
    }

    public void Get_Reward() {
        // The stored clear flag, not the button state, keeps a slot from paying twice. The public
        // property current_reward_num is used as the slot index.
        if(PlayerPrefs.GetInt(quest_clear_savename[current_reward_num])==0) {
            gm.ruby += reward;
            PlayerPrefs.SetInt(quest_clear_savename[current_reward_num], 1);

            btn_get_reward[current_reward_num].SetActive(false);
            txt_count[current_reward_num].text = "CLEAR";
            gm.Play_SoundEff("Cash");

            gm.info.total_quest_clear++;
            // Also advances quest type 3's counter, so a drawn quest of that type progresses with
            // each claim.
            gm.daily_quest.count[3]++;

            gm.cloud.SaveData();
        }

    }

    /// <summary>
    /// Flushes progress on pause and on quit, since the periodic save can lag by up to five scaled
    /// seconds.
    /// </summary>
    private void OnApplicationPause(bool pause) {
        Save_Count();

    }

    private void OnApplicationQuit()
    {
        Save_Count();

    }
}
