/*
 * Sells a box whose two draws each pick a melee or range helper and an amount, sent to the reward
 * list. It uses a persisted list of 111 seeds, so results follow a stored sequence instead of
 * fresh randomness. Setting loads or creates the list and the current index. Ask_Open_Box shows
 * the buy prompt, whose confirm calls Active_Open_Box to charge ruby or stage points. Open_Box
 * then consumes one seed, rolls the two rewards and points the re-buy button back at the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelperBox : MonoBehaviour
{
    public GameObject cover_box_open;
    public Image img_helper;
    public Text txt_name;
    public Text txt_info;
    public Text txt_cost;
    public Cost_Type cost_type;
    public int num;
    public int cost;
    public string box_name; // 오브젝트 이름 지을 때만 사용
    public float[] data_ea_chance;
    public int[] data_ea;
    public int current_seed;
    public int[] seed;
    string[] seed_string;
    public string seed_save_string;
    public string seed_savename;
    public string current_seed_savename;

    GameManager gm;
    string type_path;
    Resourse_Type current_type;
    int current_helper_num;
    int current_ea;

    public int[] test_type_count; // 중복 제거 기반으로 랜덤 도구/무기 타입 몇가지가 나오는지 확인
    public int[] test_ea_count; // 중복 제거 기반으로 개수가 몇가지가 나오는지 확인

    private void Awake()
    {
        gm = GameManager.instance;
        seed = new int[111];
        Setting();
    }

    public void Setting()
    {
        txt_cost.text = $"{cost:N0}";

        // First run only: builds 111 random seeds and saves them as one comma-separated string;
        // later runs reuse the saved list.
        if (!PlayerPrefs.HasKey(seed_savename))
        {
            for(int i=0; i<seed.Length; i++)
            {
                seed[i] = Random.Range(0, 99999);

                if (i < seed.Length - 1)
                {
                    seed_save_string += seed[i] + ",";
                }
                else
                {
                    seed_save_string += seed[i];
                }
            }

            PlayerPrefs.SetString(seed_savename, seed_save_string);
        }

        // Always reads back from PlayerPrefs, so a new list and an old one take the same parsing
        // path; the saved string must hold at least 111 integers.
        seed_save_string = PlayerPrefs.GetString(seed_savename);
        seed_string = seed_save_string.Split(',');

        for(int i=0; i<seed.Length; i++)
        {
            seed[i] = int.Parse(seed_string[i]);
        }

        if (!PlayerPrefs.HasKey(current_seed_savename))
        {
            PlayerPrefs.SetInt(current_seed_savename, 0);
        }

        current_seed = PlayerPrefs.GetInt(current_seed_savename); // 현재 시드(순번) 불러오기
    }

    public void Ask_Open_Box()
    {
        switch (cost_type)
        {
            case Cost_Type.ruby:
                type_path = "ruby"; break;
            case Cost_Type.sp:
                type_path = "stage_point"; break;
        }

        // The prompt gets Active_Open_Box as its confirm action. type_path keeps its previous
        // value if cost_type matches neither case.
        gm.mm.Open_Buy_Message(buy_message_type.buy, "piece_box_" + num, box_name, type_path, cost, Active_Open_Box);
    }

    public virtual void Active_Open_Box()
    {
        // Funds are checked again at confirm time. If cost_type is neither ruby nor sp, nothing
        // happens beyond hiding the list.
        gm.mm.win_get_item_list.SetActive(false); // 보상 명세서 끄기.
        switch (cost_type)
        {
            case Cost_Type.ruby:
                if (gm.ruby >= cost)
                {
                    gm.Close_Buy_Message();
                    gm.ruby -= cost;
                    Open_Box();
                }
                else
                {
                    gm.Close_Buy_Message();
                    gm.mm.Pop_Message(gm.lm.not_enough_ruby);
                }
                break;
            case Cost_Type.sp:
                if (gm.stage_point_mgr.stage_point >= cost)
                {
                    gm.Close_Buy_Message();
                    gm.stage_point_mgr.stage_point -= cost;
                    Open_Box();
                }
                else
                {
                    gm.Close_Buy_Message();
                    gm.mm.Pop_Message(gm.lm.not_enough_metarial);
                }
                break;
        }
    }

    public void Open_Box()
    {
        // Once every seed is used, the generator is not reseeded here, and Reset_Seed right after
        // regenerates the list. Example: at index 110 this uses seed[110] and stores 111;
        // Reset_Seed then makes new seeds and sets the index to 0 for the next open.
        if(current_seed < seed.Length)
        {
            UnityEngine.Random.seed = seed[current_seed];
            current_seed++;
            PlayerPrefs.SetInt(current_seed_savename, current_seed);
        }

        Reset_Seed();

        for(int i = 0; i < 2; i++)
        {
            UnityEngine.Random.seed = UnityEngine.Random.seed + i; // 같은 게 나오는 것을 방지하기 위함.
            int helper_type = UnityEngine.Random.Range(0, 2); // 밀리, 레인지 중 판단.
            switch (helper_type) // 헬퍼 타입 연계
            {
                case 0: current_type = Resourse_Type.melee_helper; test_type_count[0]++; break;
                case 1: current_type = Resourse_Type.range_helper; test_type_count[1]++; break;
            }

            switch (helper_type) // 헬퍼 구분 번호 연계
            {
                // The lower bound is 1 and the upper bound is exclusive, so index 0 is never
                // drawn; a helper array of length 6 gives 1 to 5.
                case 0: current_helper_num = UnityEngine.Random.Range(1, gm.melee_helper_mgr.helper.Length); break;
                case 1: current_helper_num = UnityEngine.Random.Range(1, gm.range_helper_mgr.helper.Length); break;
            }

            // Walks cumulative thresholds over the first four chances. With chances 50, 30, 15 and
            // 4, a roll of 60 fails the first test and passes the second (60 <= 80), giving
            // data_ea[1]. A roll above the sum of all four gives data_ea[4].
            float chance = UnityEngine.Random.Range(0f, 100f);
            if (chance <= data_ea_chance[0])
            {
                current_ea = data_ea[0]; test_ea_count[0]++;
            }
            else if (chance <= data_ea_chance[0] + data_ea_chance[1])
            {
                current_ea = data_ea[1]; test_ea_count[1]++;
            }
            else if (chance <= data_ea_chance[0] + data_ea_chance[1] + data_ea_chance[2])
            {
                current_ea = data_ea[2]; test_ea_count[2]++;
            }
            else if (chance <= data_ea_chance[0] + data_ea_chance[1] + data_ea_chance[2] + data_ea_chance[3])
            {
                current_ea = data_ea[3]; test_ea_count[3]++;
            }
            else
            {
                current_ea = data_ea[4]; test_ea_count[4]++;
            }
            gm.mm.Show_Get_Item_List(current_type, current_helper_num, current_ea);
        }

        // Old listeners are cleared before adding Active_Open_Box, so each re-buy charges once and
        // checks funds again.
        gm.helper_box_mgr.obj_re_buy.SetActive(true);
        gm.helper_box_mgr.btn_re_buy.onClick.RemoveAllListeners();
        gm.helper_box_mgr.btn_re_buy.onClick.AddListener(Active_Open_Box);
        gm.helper_box_mgr.txt_re_buy_cost.text = $"{cost:N0}";
        gm.helper_box_mgr.img_re_buy_box.sprite = Resources.Load<Sprite>("Icon/piece_box_" + num);
        switch (cost_type)
        {
            case Cost_Type.ruby:
                gm.helper_box_mgr.img_re_buy_cost_type.sprite = Resources.Load<Sprite>("Icon/ruby");
                break;
            case Cost_Type.sp:
                gm.helper_box_mgr.img_re_buy_cost_type.sprite = Resources.Load<Sprite>("Icon/stage_point");
                break;
        }

        gm.cloud.SaveData();
        // Switching the effect off and on restarts it even if it is still active from a previous
        // open.
        gm.mm.eff_light_pop.SetActive(false);
        gm.mm.eff_light_pop.SetActive(true);
        gm.Play_SoundEff("unlock");
    }

    /// <summary>
    /// Runs 1000 opens into fresh tally arrays. Each call still advances and saves the seed index
    /// and triggers saving, UI and sound.
    /// </summary>
    public void Test()
    {
        test_type_count = new int[2];
        test_ea_count = new int[5];

        for (int i = 0; i < 1000; i++)
        {
            Open_Box();
        }
    }

    public void Reset_Seed()
    {
        // Only acts once the index has passed the end. The string is cleared first because the
        // loop below appends to it.
        if (current_seed >= seed.Length)
        {
            seed_save_string = null;

            for (int i = 0; i < seed.Length; i++)
            {
                seed[i] = Random.Range(0, 99999);

                if (i < seed.Length - 1)
                {
                    seed_save_string += seed[i] + ",";
                }
                else
                {
                    seed_save_string += seed[i];
                }
            }
            PlayerPrefs.SetString(seed_savename, seed_save_string);
            current_seed = 0;
            PlayerPrefs.SetInt(current_seed_savename, current_seed);
        }
    }
}
