/*
 * Claims items that the server holds for the player and adds each one to the game state. Get_Item
 * starts the Cor_Get_Item coroutine only when no claim is already running. The coroutine fetches
 * the player's item list, splits it into entries and matches each entry against data_item_name to
 * get a name and an amount. It then applies the matching reward through GameManager's sub-managers
 * and shows a result message. The public arrays keep the last parsed response, and is_on is the
 * lock shared by Get_Item and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using Keiwando.BigInteger;

public class Send_Item : MonoBehaviour {

    /// <summary>
    /// Raw "sendItem" value from the last successful response, before it is split.
    /// </summary>
    public string str;
    public string[] array;
    public string [] item_name;
    public string[] item_ea;
    /// <summary>
    /// Known item codes used to recognise each entry; the list must contain every name the switch
    /// below handles, or that item is never applied.
    /// </summary>
    public string[] data_item_name;

    /// <summary>
    /// Busy flag: set when the coroutine starts and cleared after it finishes, so repeated taps
    /// while a request is pending are ignored.
    /// </summary>
    public bool is_on = false;
    GameManager gm { get { return GameManager.instance; } }
    public void Get_Item(){
        if (!is_on){
            StartCoroutine(Cor_Get_Item());
        }
    }

    IEnumerator Cor_Get_Item() {
        is_on = true;
        gm.daily_check.icon_loading.SetActive(true);
        // The player id comes from the "id" PlayerPrefs key; the coroutine waits on this request
        // before touching any game state.
        UnityWebRequest www = UnityWebRequest.Get(string.Format("https://game-api.example/api/v1/users/{0}/receive_item?readOnly=n", PlayerPrefs.GetString("id")));
        yield return www.Send();
        // The loading icon is hidden before the error check, so it goes away on both success and
        // failure.
        gm.daily_check.icon_loading.SetActive(false);

        if (www.isNetworkError || www.isHttpError) {
           gm.mm.Pop_Message(gm.lm.server_connect_fail);
        }
        else {
            // The body must be JSON with a "sendItem" key; ToString turns that value into one
            // comma-separated string.
            JsonData json_data = JsonMapper.ToObject(www.downloadHandler.text);
            Debug.Log(www.downloadHandler.text);
            str = ((json_data["sendItem"]).ToString());

            // An empty "sendItem" still gives one element, the empty string, which the check after
            // the loops uses to tell "nothing to claim".
            array = str.Split(new char[] { ',' });
            item_ea = new string[array.Length];
            item_name = new string[array.Length];

            // Each entry is tested against every known name with Contains, and each match
            // overwrites the previous one, so when several names fit, the last match in
            // data_item_name wins.
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < data_item_name.Length; j++)
                {
                    if (array[i].Contains(data_item_name[j]))
                    {
                        item_name[i] = data_item_name[j];
                        // The amount is whatever follows the first name.Length characters, so it
                        // is right only when the name starts the entry; for example, "ruby100"
                        // gives item_name "ruby" and item_ea "100".
                        item_ea[i] = array[i].Substring(data_item_name[j].Length);
                    }
                }
            }

            // An entry that matched no name leaves a null item_name, which no case matches, so it
            // falls to default and is only logged.
            for (int e = 0; e < item_name.Length; e++){
                switch (item_name[e])
                {
                    default:
                        Debug.Log("item code is wrong");
                        break;
                    case "rp":
                        // rp and hc amounts are parsed as BigInteger; the other amounts go through
                        // int.Parse, which throws on text that is not a number and ends the
                        // coroutine at that point.
                        gm.rm.rp += new BigInteger(item_ea[e]);
                        break;
                    case "rfp":
                        gm.rift_mgr.rfp += int.Parse(item_ea[e]);
                        break;
                    case "us":
                        gm.ultimate_stone += int.Parse(item_ea[e]);
                        break;
                    case "fire":
                        gm.pm.fire_element += int.Parse(item_ea[e]);
                        break;
                    case "water":
                        gm.pm.water_element += int.Parse(item_ea[e]);
                        break;
                    case "earth":
                        gm.pm.earth_element += int.Parse(item_ea[e]);
                        break;
                    case "hc":
                        gm.bhm.bp += new BigInteger(item_ea[e]);
                        break;
                    case "sp":
                        gm.stage_point_mgr.stage_point += int.Parse(item_ea[e]);
                        break;
                    case "sp_boost":
                        gm.stage_point_mgr.sp_boost += int.Parse(item_ea[e]);
                        break;
                    case "ruby":
                        gm.ruby += int.Parse(item_ea[e]);
                        break;
                    case "food":
                        gm.food_mgr.food_material += int.Parse(item_ea[e]);
                        break;
                    case "exp":
                        gm.exp += int.Parse(item_ea[e]);
                        break;
                    case "cash":
                        gm.cash_mgr.AddCash(int.Parse(item_ea[e]));
                        break;
                    case "time":
                        gm.dev_mgr.new_playtime += int.Parse(item_ea[e]);
                        break;
                    // Unlocks push attack: it shows the button, saves both PlayerPrefs flags as 1,
                    // sets the in-memory flags and the touch limit, and changes the button label.
                    // The entry's amount is not used.
                    case "gauntlet":
                        gm.am.btn_push_atk.SetActive(true);
                        PlayerPrefs.SetInt("push_attack", 1);
                        PlayerPrefs.SetInt("push_atk_state", 1);
                        gm.am.push_atk_on = true;
                        gm.push_attack = true;
                        gm.am.touch_limit = 1;
                        gm.am.txt_push_atk.text = "끄기";
                        break;
                    // For the rpdun codes the level comes from the code name and the amount is
                    // ignored; each case saves the level, recomputes the maximum, then refills the
                    // tickets to it, so the refill must come after Refresh_Ticket_Max.
                    case "rpdun_0":
                        gm.rp_dun_mgr.rp_ticket_lv = 0;
                        PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, gm.rp_dun_mgr.rp_ticket_lv);
                        gm.rp_dun_mgr.Refresh_Ticket_Max();
                        gm.rp_dun_mgr.rp_ticket = gm.rp_dun_mgr.rp_ticket_max;
                        break;
                    case "rpdun_1":
                        gm.rp_dun_mgr.rp_ticket_lv = 1;
                        PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, gm.rp_dun_mgr.rp_ticket_lv);
                        gm.rp_dun_mgr.Refresh_Ticket_Max();
                        gm.rp_dun_mgr.rp_ticket = gm.rp_dun_mgr.rp_ticket_max;
                        break;
                    case "rpdun_2":
                        gm.rp_dun_mgr.rp_ticket_lv = 2;
                        PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, gm.rp_dun_mgr.rp_ticket_lv);
                        gm.rp_dun_mgr.Refresh_Ticket_Max();
                        gm.rp_dun_mgr.rp_ticket = gm.rp_dun_mgr.rp_ticket_max;
                        break;
                    case "rpdun_3":
                        gm.rp_dun_mgr.rp_ticket_lv = 3;
                        PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, gm.rp_dun_mgr.rp_ticket_lv);
                        gm.rp_dun_mgr.Refresh_Ticket_Max();
                        gm.rp_dun_mgr.rp_ticket = gm.rp_dun_mgr.rp_ticket_max;
                        break;
                    case "rpdun_4":
                        gm.rp_dun_mgr.rp_ticket_lv = 4;
                        PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, gm.rp_dun_mgr.rp_ticket_lv);
                        gm.rp_dun_mgr.Refresh_Ticket_Max();
                        gm.rp_dun_mgr.rp_ticket = gm.rp_dun_mgr.rp_ticket_max;
                        break;
                    // For the gemdun codes the maximum is level × 2, so gemdun_3 sets 6 tickets;
                    // tickets are refilled to the maximum before the package view is refreshed.
                    case "gemdun_1":
                        gm.jd.jd_ticket_lv = 1;
                        PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, gm.jd.jd_ticket_lv);
                        gm.jd.jd_ticket_max = gm.jd.jd_ticket_lv * 2;
                        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
                        gm.jd.Refresh_Jewel_Package();
                        break;
                    case "gemdun_2":
                        gm.jd.jd_ticket_lv = 2;
                        PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, gm.jd.jd_ticket_lv);
                        gm.jd.jd_ticket_max = gm.jd.jd_ticket_lv * 2;
                        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
                        gm.jd.Refresh_Jewel_Package();
                        break;
                    case "gemdun_3":
                        gm.jd.jd_ticket_lv = 3;
                        PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, gm.jd.jd_ticket_lv);
                        gm.jd.jd_ticket_max = gm.jd.jd_ticket_lv * 2;
                        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
                        gm.jd.Refresh_Jewel_Package();
                        break;
                    case "gemdun_4":
                        gm.jd.jd_ticket_lv = 4;
                        PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, gm.jd.jd_ticket_lv);
                        gm.jd.jd_ticket_max = gm.jd.jd_ticket_lv * 2;
                        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
                        gm.jd.Refresh_Jewel_Package();
                        break;
                    case "gemdun_5":
                        gm.jd.jd_ticket_lv = 5;
                        PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, gm.jd.jd_ticket_lv);
                        gm.jd.jd_ticket_max = gm.jd.jd_ticket_lv * 2;
                        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
                        gm.jd.Refresh_Jewel_Package();
                        break;
                    // The pet ticket count becomes default_ticket_ea plus data_extra_ticket at the
                    // new level, so that array needs an entry for each level from 0 to 3.
                    case "petdun_0":
                        gm.pet_dun.pet_ticket_lv = 0;
                        PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_lv_savename, gm.pet_dun.pet_ticket_lv);
                        gm.pet_dun.pet_ticket = gm.pet_dun.default_ticket_ea + gm.pet_dun.data_extra_ticket[gm.pet_dun.pet_ticket_lv];
                        gm.pet_dun.Refresh_Pet_Package();
                        break;
                    case "petdun_1":
                        gm.pet_dun.pet_ticket_lv = 1;
                        PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_lv_savename, gm.pet_dun.pet_ticket_lv);
                        gm.pet_dun.pet_ticket = gm.pet_dun.default_ticket_ea + gm.pet_dun.data_extra_ticket[gm.pet_dun.pet_ticket_lv];
                        gm.pet_dun.Refresh_Pet_Package();
                        break;
                    case "petdun_2":
                        gm.pet_dun.pet_ticket_lv = 2;
                        PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_lv_savename, gm.pet_dun.pet_ticket_lv);
                        gm.pet_dun.pet_ticket = gm.pet_dun.default_ticket_ea + gm.pet_dun.data_extra_ticket[gm.pet_dun.pet_ticket_lv];
                        gm.pet_dun.Refresh_Pet_Package();
                        break;
                    case "petdun_3":
                        gm.pet_dun.pet_ticket_lv = 3;
                        PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_lv_savename, gm.pet_dun.pet_ticket_lv);
                        gm.pet_dun.pet_ticket = gm.pet_dun.default_ticket_ea + gm.pet_dun.data_extra_ticket[gm.pet_dun.pet_ticket_lv];
                        gm.pet_dun.Refresh_Pet_Package();
                        break;
                    case "bless":
                        gm.dr.daily_reward_count += int.Parse(item_ea[e]);
                        break;
                    case "resetpackage":
                        gm.cash_mgr.ResetPackageBuyCount();
                        break;
                    case "hon":
                        // Unlike the other items, this amount is passed on as a string rather than
                        // parsed here.
                        EpicSwordManager.instance.AddHon(item_ea[e]);
                        break;
                }
            }
            // Uses the empty first element to choose between a "nothing to claim" message and a
            // "claim completed" message; this runs only after all entries have been applied.
            if (array[0] == string.Empty)
            {
                gm.mm.Pop_Message("복구 받을 아이템이 없습니다");
            }
            else
            {
                gm.mm.Pop_Message("복구 아이템 수령이 완료되었습니다");
            }
        }

        // The busy flag is cleared and Ban_Check runs on both the failure path and the success
        // path.
        is_on = false;
        gm.server.Ban_Check();
    }
}
