/*
 * Fetches the player's saved game state from the server using the stored id, then writes it into
 * PlayerPrefs and into the live GameManager. Ban_Check starts CorutineDataLoad, which sends the
 * request built by GetUserStatus, takes the response's value field and passes it to
 * OnCompleteLoadData. That callback keeps this object alive across the switch to the main scene.
 * WaitToApplyLoadData then waits for GameManager.instance before ApplyData runs, after which the
 * object destroys itself. ApplyData parses the text as PlayerData and copies each field to a key
 * named by a scene object, with version-gated blocks so a save restores only the fields its
 * version carries.
 */
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Must sit on a GameObject so it can run coroutines. OnCompleteLoadData marks that whole
/// GameObject to survive scene loads, so anything else attached to it survives as well.
/// </summary>
public class ServerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Read fresh from PlayerPrefs on every access. ApplyData later overwrites the same "id" key
    /// with the id stored inside the loaded save, so later reads return the saved id.
    /// </summary>
    public string id
    {
        get { return PlayerPrefs.GetString("id"); }
    }

    public string current_language;

    /// <summary>
    /// Loads the record the server keeps for this user and, if there is one, applies it.
    /// </summary>
    public void Ban_Check()
    {
        // The callback runs only if the request succeeds. On a network or HTTP error the coroutine
        // only logs, so no scene load happens and nothing is written.
        StartCoroutine(CorutineDataLoad(OnCompleteLoadData, id));
    }

    void OnCompleteLoadData(string jsonData)
    {
        // The data is applied by a coroutine, so the scene load below is requested before any
        // value has been written; this object outlives that load to run it.
        DontDestroyOnLoad(gameObject);
        // Started before LoadScene, so the coroutine is already waiting when the scene switch
        // happens. It survives the switch because of the DontDestroyOnLoad call above.
        StartCoroutine(WaitToApplyLoadData(jsonData));
        // The scene load and the coroutine run independently. ApplyData can only touch the new
        // scene's objects once the GameManager from the main scene has registered its instance.
        LoadingSceneManager.LoadScene("main");
    }
    
    IEnumerator WaitToApplyLoadData(string jsonData)
    {
        Debug.Log(" wait...");
        // ApplyData dereferences GameManager.instance and many of its child managers on its first
        // lines. Until the main scene has created that instance, the coroutine yields every frame.
        yield return new WaitUntil(() => GameManager.instance != null);
        // Three more frames pass after the instance appears before any value is written. The
        // writes therefore happen a few frames after GameManager first becomes non-null, not in
        // that same frame.
        yield return null;
        yield return null;
        yield return null;
        Debug.Log(" wait... end");
        // Runs on the object that survived the scene load, using the JSON string captured when the
        // request completed.
        ApplyData(jsonData);
        // Removes the surviving object once every write in ApplyData has returned, so it does not
        // linger in the main scene.
        Destroy(gameObject);
    }

    IEnumerator CorutineDataLoad(System.Action<string> act, string id)
    {
        // Gets an unsent request; sending happens only at the yield below, which suspends this
        // coroutine until the response or an error arrives.
        UnityWebRequest req = GetUserStatus(id);
        yield return req.SendWebRequest();

        // Covers both failure kinds UnityWebRequest reports: transport failures and non-success
        // HTTP status codes. Either way the callback is skipped.
        if (req.isNetworkError || req.isHttpError)
        {
            Debug.Log("네트워크 에러로 밴 체크 실패 ! ");
            Debug.Log(req.error.ToString());
            DisplayMessage("네트워크 에러로 밴 체크 실패 ! ");
            DisplayMessage(req.error.ToString());
        }
        else
        {
            // LitJson parses the whole response body. It must be a JSON object containing a
            // "value" member, or the indexer on the next line fails.
            JsonData json = JsonMapper.ToObject(req.downloadHandler.text);
            // The value member is turned back into text and passed on unchanged. ApplyData parses
            // it a second time with JsonUtility, so the member must itself hold the save as a JSON
            // string.
            string value = json["value"].ToString();
            Debug.Log(" 로드 끝 " + value);
            // Hands the save text to OnCompleteLoadData, which Ban_Check passed in as the
            // callback.
            act(value);
        }

        // Logged whether the request failed or succeeded.
        Debug.Log(" 밴체크 끝 ");
    }

    void DisplayMessage(string content)
    {
        Debug.Log("Login has Failed................");
    }

    /// <summary>
    /// Only builds the GET request; the caller sends it and owns its lifetime.
    /// </summary>
    public UnityWebRequest GetUserStatus(string id)
    {
        string url = "https://api.game-server.example/api/v1/users/" + id + "/data/user_status?";
        {
            // Android gives agent=android and iPhone gives agent=ios. Every other platform, such
            // as the editor or a desktop build, also reports agent=android.
            if (Application.platform == RuntimePlatform.Android)
            {
                url += "agent=android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url += "agent=ios";
            }
            else
            {
                url += "agent=android";
            }
        }
        // Appended after the agent parameter. For example, on iOS the query ends up as
        // agent=ios&readOnly=true.
        url += "&readOnly=true";
        UnityWebRequest req = UnityWebRequest.Get(url);

        Debug.Log(url);

        return req;
    }

    void ApplyData(string dataToLoad)
    {
        // One converter serves both big-number fields below.
        BigIntStringfier stringfier = new BigIntStringfier();
        // Every savename read in this method comes from this instance or its child managers. The
        // method therefore depends on the main scene's objects being loaded, which
        // WaitToApplyLoadData ensures by waiting first.
        GameManager data = GameManager.instance;
        data.ruby_check = false;
        // JsonUtility fills fields by name. Any field missing from an older save keeps
        // PlayerData's default value, and the version checks further down keep most of those
        // defaults from being written.
        PlayerData loaded_data = JsonUtility.FromJson<PlayerData>(dataToLoad);

        Debug.Log("rp" + loaded_data.rp);
        Debug.Log("soul" + loaded_data.soul);
        
        // rp and soul arrive as strings. Each is turned into a BigInteger by the converter before
        // being stored in memory and in PlayerPrefs.
        Keiwando.BigInteger.BigInteger tmpRp = stringfier.ConvertAbridgedToBigInteger(loaded_data.rp);
        Keiwando.BigInteger.BigInteger tmpsoul = stringfier.ConvertAbridgedToBigInteger(loaded_data.soul);
        
        // Both logs print the converted rp: once as its full decimal string and once converted
        // back through ConverToAbridgedStr, so the round trip can be compared in the log.
        Debug.Log("Rp a : " + tmpRp.ToString());
        Debug.Log("Rp r : " + stringfier.ConverToAbridgedStr(tmpRp.ToString()));

        //------------------- 제대 영혼 골드

        GameManager.instance.soul = tmpsoul;
        // Soul is kept in PlayerPrefs as the full decimal text of the BigInteger, not in the form
        // it arrived in.
        PlayerPrefs.SetString("soul", tmpsoul.ToString());

        // rp is written to the manager on GameManager and to PlayerPrefs. The key holds the
        // decimal string, as it does for soul.
        GameManager.instance.rm.rp = tmpRp;
        PlayerPrefs.SetString("rp", tmpRp.ToString());
        // Ruby goes straight into GameManager's field; no PlayerPrefs key is written for it here.
        data.ruby = loaded_data.ruby;
        PlayerPrefs.SetInt("monster_lv", loaded_data.stage);
        PlayerPrefs.SetInt("highest_lv", loaded_data.highest_stage);
        PlayerPrefs.SetInt("spawn_loop", loaded_data.spawn_loop);
        PlayerPrefs.SetInt("kill_count", loaded_data.kill_count);

        // A zero or negative count is not written, so boss_failed keeps whatever value it already
        // held on this device.
        if (loaded_data.boss_failed > 0)
        {
            PlayerPrefs.SetInt("boss_failed", loaded_data.boss_failed);
        }
        // Any positive value is stored as 1; for example, a saved 3 becomes 1. A zero leaves an
        // existing completion mark in place, because this method never writes 0 to it.
        if (loaded_data.rebirth_tutorial > 0)
        {
            PlayerPrefs.SetInt("rebirth_tutorial", 1);
        }
        PlayerPrefs.SetInt("rebirth_count", loaded_data.rebirth_count);

        if (loaded_data.sword_stat_tutorial > 0)
        {
            PlayerPrefs.SetInt("sword_stat_tutorial", 1);
        }
        if (loaded_data.magic_stone_tutorial > 0)
        {
            PlayerPrefs.SetInt("magic_stone_tutorial", 1);
        }
        //=============== 통계 ============
        PlayerPrefs.SetString("total_touch", loaded_data.total_touch);
        PlayerPrefs.SetInt("total_mob_kill", loaded_data.total_mob_kill);
        PlayerPrefs.SetInt("total_boss_kill", loaded_data.total_boss_kill);
        PlayerPrefs.SetInt("total_skill", loaded_data.total_skill);

        PlayerPrefs.SetInt("total_cash", loaded_data.total_cash);
        PlayerPrefs.SetInt("total_ad_view", loaded_data.total_ad_view);
        PlayerPrefs.SetInt("total_quest_clear", loaded_data.total_quest_clear);
        PlayerPrefs.SetInt("total_mail", loaded_data.total_mail);
        //------------- 검술
        PlayerPrefs.SetInt(data.st_swordsmanship.savename, loaded_data.stat_swordsmanship);
        // Stat keys are named by the savename of each stat object on GameManager, so renaming a
        // stat's savename changes which key the restored level lands in.
        PlayerPrefs.SetInt(data.st_tapsoul.savename, loaded_data.stat_tapsoul);
        PlayerPrefs.SetInt(data.st_crit_chance.savename, loaded_data.stat_crit_chance);
        PlayerPrefs.SetInt(data.st_crit_mult.savename, loaded_data.stat_crit_mult);
        PlayerPrefs.SetInt(data.st_atk_mult.savename, loaded_data.stat_atk_mult);
        PlayerPrefs.SetInt(data.st_drop_soul.savename, loaded_data.stat_dropsoul);
        PlayerPrefs.SetInt(data.st_rp_mult.savename, loaded_data.stat_rp_mult);
        PlayerPrefs.SetInt(data.st_atk_speed.savename, loaded_data.stat_atk_speed);
        PlayerPrefs.SetInt(data.st_mob_skip.savename, loaded_data.stat_mob_skip);
        PlayerPrefs.SetInt(data.st_autosoul.savename, loaded_data.stat_auto_soul);
        PlayerPrefs.SetInt(data.st_atkmult.savename, loaded_data.stat_atkmult);
        // The ego sword level is stored under a savename taken from the sword manager, not from a
        // stat object.
        PlayerPrefs.SetInt(data.swm.ego_sword_lv_savename, loaded_data.sword_lv);
        
        PlayerPrefs.SetInt("current_sword_skin", loaded_data.current_sword_skin);
        PlayerPrefs.SetInt("current_sword_skin_type", loaded_data.current_sword_skin_type);
        // The bound comes from the scene's array, capped by the save's. A save array shorter than
        // rift_skin leaves the remaining skin keys as they were.
        for (int i = 0; i < data.skm.rift_skin.Length && i < loaded_data.rift_skin_have.Length; i++)
        {
            // Keys take the form rift_sword_skin_ plus the index, for example rift_sword_skin_2
            // for the third skin.
            PlayerPrefs.SetInt("rift_sword_skin_" + i, loaded_data.rift_skin_have[i]);
        }

        // The ms value goes into the relic manager's field in memory; no PlayerPrefs key is
        // written for it here.
        data.rm.ms = loaded_data.ms;
        PlayerPrefs.SetInt("slot_count", loaded_data.slot_count);

        // The loop runs to the scene's relic count. relic_grade and relic_type in the save must
        // each hold at least that many entries, because they are indexed by the same i.
        for (int i = 0; i < data.rm.relic.Length; i++)
        {
            PlayerPrefs.SetInt("relic_grade_" + i, loaded_data.relic_grade[i]);
            PlayerPrefs.SetInt("relic_type_" + i, loaded_data.relic_type[i]);
        }
        // Like the other flags, this is only ever set to 1. A save without it leaves the device's
        // existing value alone.
        if (loaded_data.push_attack > 0)
        {
            PlayerPrefs.SetInt("push_attack", 1);
        }

        // Potion counts are placed directly on the buff objects' ea fields, not in PlayerPrefs.
        data.buff_pwup.ea = loaded_data.potion_powerup;
        data.buff_tm100.ea = loaded_data.potion_timeup;
        // Pack purchases and artifact unlocks below follow the same rule: a true flag writes 1
        // under the manager's key, and false writes nothing.
        if (loaded_data.is_newbie_pack_buy)
        {
            PlayerPrefs.SetInt(data.cash_mgr.newbie_pack_savename, 1);
        }
        if (loaded_data.is_vet_pack_buy)
        {
            PlayerPrefs.SetInt(data.cash_mgr.vet_pack_savename, 1);
        }
        
        if (loaded_data.arti_slavepower_open)
        {
            PlayerPrefs.SetInt(data.arti_slavepower.lockname, 1);
        }

        if (loaded_data.arti_swordsmanship_open)
        {
            PlayerPrefs.SetInt(data.arti_swordsmanship.lockname, 1);
        }

        if (loaded_data.arti_atkmult_open)
        {
            PlayerPrefs.SetInt(data.arti_atkmult.lockname, 1);
        }

        if (loaded_data.arti_understagepowerup_open)
        {
            PlayerPrefs.SetInt(data.arti_understagepowerup.lockname, 1);
        }

        if (loaded_data.arti_debuff_open)
        {
            PlayerPrefs.SetInt(data.arti_debuff.lockname, 1);
        }

        // Artifact levels are written whether or not the artifact is unlocked. A locked artifact's
        // level key still receives the saved value.
        PlayerPrefs.SetInt(data.arti_slavepower.savename, loaded_data.arti_slavepower_lv);
        PlayerPrefs.SetInt(data.arti_swordsmanship.savename, loaded_data.arti_swordsmanship_lv);
        PlayerPrefs.SetInt(data.arti_atkmult.savename, loaded_data.arti_atkmult_lv);
        PlayerPrefs.SetInt(data.arti_understagepowerup.savename, loaded_data.arti_understagepowerup_lv);
        PlayerPrefs.SetInt(data.arti_debuff.savename, loaded_data.arti_debuff_lv);

        PlayerPrefs.SetInt(data.rift_mgr.highest_rift_stage_savename, loaded_data.highest_rift_stage);
        PlayerPrefs.SetInt(data.rift_mgr.rfp_savename, loaded_data.rfp);
        PlayerPrefs.SetInt(data.rift_mgr.rift_ticket_savename, loaded_data.rift_ticket);
        PlayerPrefs.SetInt(data.rift_mgr.rift_ticket_lv_savename, loaded_data.rift_ticket_lv);
       
        // Replaces the id that Ban_Check used for the request with the one stored in the save.
        PlayerPrefs.SetString("id", loaded_data.id);

        // Bounded only by the save's array. Keys are the skin savename followed by the index, so a
        // save with 4 helmets writes suffixes 0 through 3.
        for(int i=0; i < loaded_data.skin_helmet_have.Length; i++)
        {
            PlayerPrefs.SetInt(data.skin_helmet.skin_savename + i, loaded_data.skin_helmet_have[i]);
        }
        PlayerPrefs.SetInt(data.skin_helmet.current_skin_savename, loaded_data.current_helmet);
        
        for (int i = 0; i < loaded_data.skin_costume_have.Length; i++)
        {
            PlayerPrefs.SetInt(data.skin_costume.skin_savename + i, loaded_data.skin_costume_have[i]);
        }
        PlayerPrefs.SetInt(data.skin_costume.current_skin_savename, loaded_data.current_costume);

        // Like the other potions, the attack speed potion count is set on the buff object in
        // memory.
        data.buff_atkspeed.ea = loaded_data.potion_atk_speed;

        PlayerPrefs.SetInt(data.rp_dun_mgr.highest_rp_dun_savename, loaded_data.highest_rp_dun_stage);
        PlayerPrefs.SetInt(data.rp_dun_mgr.rp_ticket_savename, loaded_data.rp_dun_ticket);
        PlayerPrefs.SetInt(data.rp_dun_mgr.rp_ticket_lv_savename, loaded_data.rp_dun_ticket_lv);

        // 기타
        PlayerPrefs.SetInt(data.buff_tm100.on_state_savename, 0);
        // Both timed buffs are stored as off, and the game speed multiplier and Unity's timeScale
        // are reset to 1. A buff running before the load does not carry over.
        PlayerPrefs.SetInt(data.buff_atkspeed.on_state_savename, 0);
        data.time_mult = 1;
        Time.timeScale = 1;

        // Version blocks are cumulative: each runs when the save's version reaches its threshold.
        // A save at 0.3 runs the 0.18 through 0.3 blocks and skips everything from 0.31 on. The
        // comparisons are numeric, so 0.2f falls between 0.19f and 0.22f.
        if (loaded_data.version >= 0.18f)
        {
            PlayerPrefs.SetInt(data.ri.savename_slot_lv, loaded_data.relic_inventory_slot_lv);
            // Runs to the scene's inventory size. The save's grade, type and level arrays must be
            // at least that long.
            for (int i = 0; i < data.ri.relic.Length; i++)
            {
                PlayerPrefs.SetInt(data.ri.savename_grade + i, loaded_data.relic_inventory_grade[i]);
                PlayerPrefs.SetInt(data.ri.savename_type + i, loaded_data.relic_inventory_type[i]);
                PlayerPrefs.SetInt(data.ri.savename_lv + i, loaded_data.relic_inventory_lv[i]);
            }
            for (int i = 0; i < loaded_data.skin_back_have.Length; i++)
            {
                PlayerPrefs.SetInt(data.skin_back.skin_savename + i, loaded_data.skin_back_have[i]);
            }
            PlayerPrefs.SetInt(data.skin_back.current_skin_savename, loaded_data.current_back);
            PlayerPrefs.SetInt("total_stage", loaded_data.total_stage);
            PlayerPrefs.SetInt("total_rubyfly", loaded_data.total_rubyfly);
        }

        // The block adds the second attack multiplier, soul multiplier and boss time artifacts,
        // each following the same lock-flag-then-level pattern as the first group.
        if (loaded_data.version >= 0.19f)
        {
            if (loaded_data.arti_atkmult_2_open)
            {
                PlayerPrefs.SetInt(data.arti_atkmult_2.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_atkmult_2.savename, loaded_data.arti_atkmult_2_lv);

            if (loaded_data.arti_soulmult_open)
            {
                PlayerPrefs.SetInt(data.arti_soulmult.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_soulmult.savename, loaded_data.arti_soulmult_lv);

            if (loaded_data.arti_bosstime_open)
            {
                PlayerPrefs.SetInt(data.arti_bosstime.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_bosstime.savename, loaded_data.arti_bosstime_lv);

            PlayerPrefs.SetInt(data.st_atk_3.savename, loaded_data.stat_atk_3);

            PlayerPrefs.SetInt(data.skill_mgr.current_skill_savename, loaded_data.current_skill);

            PlayerPrefs.SetInt("total_potion", loaded_data.total_potion);

            // Only a true value is written, as 1.
            if (loaded_data.first_start)
            {
                PlayerPrefs.SetInt("first_start", 1);
            }
        }

        // The three option keys are written as the saved integers, without conversion.
        if (loaded_data.version >= 0.2f)
        {
            PlayerPrefs.SetInt(data.om.dmg_info_savename, loaded_data.opti_dmg_info);
            PlayerPrefs.SetInt(data.om.camera_shake_savename, loaded_data.opti_camera_shake);
            PlayerPrefs.SetInt(data.om.crit_bubble_savename, loaded_data.opti_crit_bubble);
        }

        if (loaded_data.version >= 0.22f)
        {
            if (loaded_data.arti_rpmult_open)
            {
                PlayerPrefs.SetInt(data.arti_rpmult.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_rpmult.savename, loaded_data.arti_rpmult_lv);

            if (loaded_data.arti_rpatk_open)
            {
                PlayerPrefs.SetInt(data.arti_rpatk.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_rpatk.savename, loaded_data.arti_rpatk_lv);

            if (loaded_data.buff_skill_open)
            {
                PlayerPrefs.SetInt(data.buff_skill_mgr.buff_skill_open_savename, 1);
            }
            PlayerPrefs.SetInt(data.buff_skill_mgr.current_skill_savename, loaded_data.current_buff_skill);
            // The buff skill cooldown is the one value in this block stored as a float.
            PlayerPrefs.SetFloat(data.buff_skill_mgr.cool_time_savename, loaded_data.buff_skill_cooltime);
        }

        if (loaded_data.version >= 0.23f)
        {
            // Bounded by the save's array, with an inner check against the scene's reward count.
            // For example, if the save has 5 levels and the scene 4 rewards, the fifth level is
            // skipped.
            for (int i = 0; i < loaded_data.pr_lv.Length; i++)
            {
                if(i < data.pr_mgr.playreward.Length)
                {
                    PlayerPrefs.SetInt(data.pr_mgr.playreward[i].lv_savename, loaded_data.pr_lv[i]);
                }
            }

            PlayerPrefs.SetInt(data.om.btn_reflect_savename, loaded_data.opti_btn_reflect);

            PlayerPrefs.SetInt(data.om.sound_savename, loaded_data.sound_state);
        }

        if (loaded_data.version >= 0.24f)
        {
            PlayerPrefs.SetInt(data.jm.lv_savename, loaded_data.job_lv);
            PlayerPrefs.SetInt(data.jm.jp_savename, loaded_data.job_jp);
            PlayerPrefs.SetString(data.jm.exp_savename, loaded_data.job_exp);
            PlayerPrefs.SetInt(data.jm.total_jp_savename, loaded_data.job_total_jp);

            // The three job kind loops are bounded by the save's arrays alone. Keys are the item
            // savename followed by the index.
            for (int i = 0; i < loaded_data.jobkind_str_lv.Length; i++)
            {
                PlayerPrefs.SetInt(data.jobkind_str.item_savename + i, loaded_data.jobkind_str_lv[i]);
            }
            for (int i = 0; i < loaded_data.jobkind_dex_lv.Length; i++)
            {
                PlayerPrefs.SetInt(data.jobkind_dex.item_savename + i, loaded_data.jobkind_dex_lv[i]);
            }
            for (int i = 0; i < loaded_data.jobkind_wis_lv.Length; i++)
            {
                PlayerPrefs.SetInt(data.jobkind_wis.item_savename + i, loaded_data.jobkind_wis_lv[i]);
            }
            PlayerPrefs.SetInt(data.om.language_savename, loaded_data.language);

            PlayerPrefs.SetInt(data.st_soulatk_mult.savename, loaded_data.stat_soulatk_mult);
        }

        if (loaded_data.version >= 0.25f)
        {
            // 현상금
            PlayerPrefs.SetInt(data.bhm.highest_lv_savename, loaded_data.bounty_highest_lv);
            // Bounty points are stored as text, like mob hp below.
            PlayerPrefs.SetInt(data.bhm.ticket_savename, loaded_data.bounty_ticket_ea);
            PlayerPrefs.SetInt(data.bhm.ticket_lv_savename, loaded_data.bounty_ticket_lv);
            PlayerPrefs.SetString(data.bhm.bp_savename, loaded_data.bp);
            // Extra saved hp entries beyond the scene's bounty list are dropped by the inner
            // check.
            for (int i = 0; i < loaded_data.bounty_mob_hp.Length; i++)
            {
                if(i < data.bhm.bounty.Length)
                {
                    PlayerPrefs.SetString(data.bhm.bounty[i].mob_hp_savename, loaded_data.bounty_mob_hp[i]);
                }
            }
            for (int i = 0; i < loaded_data.bounty_badge_lv.Length; i++)
            {
                // The same guard as for bounty hp: badges beyond the store's badge count are
                // skipped.
                if(i < data.bhm.store.badge.Length)
                    PlayerPrefs.SetInt(data.bhm.store.badge_lv_savename + i, loaded_data.bounty_badge_lv[i]);
            }

            PlayerPrefs.SetInt(data.daily_check.daily_check_savename, loaded_data.daily_check_count);
        }

        if (loaded_data.version >= 0.26f)
        {
        }
        
        if (loaded_data.version >= 0.27f)
        {
            // The daily check timer is stored as a float.
            PlayerPrefs.SetFloat(data.daily_check.daily_timer_savename, loaded_data.daily_check_timer);
        }

        if (loaded_data.version >= 0.28f)
        {
            // The last reward time is copied as the saved string without parsing.
            PlayerPrefs.SetString(data.daily_check.last_reward_date_savename, loaded_data.last_daily_reward_time);
        }

        if (loaded_data.version >= 0.29f)
        {
            if (loaded_data.arti_stage_skip_open)
            {
                PlayerPrefs.SetInt(data.arti_stage_skip.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_stage_skip.savename, loaded_data.arti_stage_skip_lv);

            if (loaded_data.arti_atkmult_3_open)
            {
                PlayerPrefs.SetInt(data.arti_atkmult_3.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_atkmult_3.savename, loaded_data.arti_atkmult_3_lv);

            PlayerPrefs.SetInt(data.st_atk_4.savename, loaded_data.stat_atk_4);
        }

        if (loaded_data.version >= 0.3f)
        {
            // Driven by the manager's quest_ea. The three saved quest arrays must each hold at
            // least that many entries.
            for(int i=0; i<data.daily_quest.quest_ea; i++)
            {
                PlayerPrefs.SetInt(data.daily_quest.quest_type_savename[i], loaded_data.daily_quest_type[i]);
                PlayerPrefs.SetInt(data.daily_quest.quest_clear_savename[i], loaded_data.daily_quest_clear[i]);
                PlayerPrefs.SetInt(data.daily_quest.quest_count_savename[i], loaded_data.daily_quest_count[i]);
            }
        }

        if (loaded_data.version >= 0.31f)
        {
            
        }

        if (loaded_data.version >= 0.32f)
        {
            // Bounded by the save's array only. The scene's skin_upgrade list must be at least as
            // long, because it is indexed with the same i.
            for(int i=0; i < loaded_data.skin_upgrade_lv.Length; i++)
            {
                PlayerPrefs.SetInt(data.skinUpgrade_mgr.skin_upgrade[i].lv_savename, loaded_data.skin_upgrade_lv[i]);
            }
        }

        if (loaded_data.version >= 0.34f)
        {
            PlayerPrefs.SetInt(data.st_drop_soul_2.savename, loaded_data.stat_dropsoul_2);
            PlayerPrefs.SetInt(data.st_drop_soul_3.savename, loaded_data.stat_dropsoul_3);
            PlayerPrefs.SetInt(data.st_drop_soul_4.savename, loaded_data.stat_dropsoul_4);
            PlayerPrefs.SetInt(data.st_drop_soul_5.savename, loaded_data.stat_dropsoul_5);
            PlayerPrefs.SetInt(data.st_drop_soul_6.savename, loaded_data.stat_dropsoul_6);
            PlayerPrefs.SetInt(data.st_atk_5.savename, loaded_data.stat_atk_5);
            PlayerPrefs.SetInt(data.st_atk_6.savename, loaded_data.stat_atk_6);
        }

        if (loaded_data.version >= 0.36f)
        {
            // The mail ad timer is stored as a float.
            PlayerPrefs.SetFloat(data.mail_mgr.ad_timer_savename, loaded_data.mail_ad_timer);
        }

        // Restores the highest swordsmanship level and the bounty ticket refill count.
        if (loaded_data.version >= 0.38f)
        {
            // 최고 검술 레벨 추가
            PlayerPrefs.SetInt(data.st_swordsmanship.highest_lv_savename, loaded_data.highest_swordsmanship_lv);
            // 현상금 티켓 리필 카운트
            PlayerPrefs.SetInt(data.bhm.refill_savename, loaded_data.bounty_ticket_refill_count);
        }

        if (loaded_data.version >= 0.39f)
        {
            // 파편 티켓 구매로 충전했던 카운트 저장
            PlayerPrefs.SetInt(data.shop_mgr.rp_ticket_buy_count_savename, loaded_data.rp_ticket_buy_count);

            // 유산 레벨 저장 변경
            for (int i = 0; i < data.rm.relic.Length; i++)
            {
                // Relic levels are read per scene relic. The save's relic_lv must cover
                // data.rm.relic.Length entries.
                PlayerPrefs.SetInt(data.rm.lv_savename + i, loaded_data.relic_lv[i]);
            }
        }

        if (loaded_data.version >= 0.4f)
        {
            // The ultimate stone count and the pickaxe and ticket values below are stored as plain
            // integers.
            PlayerPrefs.SetInt(data.ultimate_stone_savename, loaded_data.ultimate_stone);
            PlayerPrefs.SetInt(data.jd.jd_ticket_savename, loaded_data.jd_ticket);
            PlayerPrefs.SetInt(data.jd.jd_ticket_max_savename, loaded_data.jd_ticket_max);
            PlayerPrefs.SetInt(data.jd.refill_count_savename, loaded_data.jd_ticket_refill_count);
            PlayerPrefs.SetInt(data.jd.jd_ticket_lv_savename, loaded_data.jd_ticket_lv);
            PlayerPrefs.SetInt(data.jd.pickaxe_lv_savename, loaded_data.jd_pickaxe_lv);
        }

        if (loaded_data.version >= 0.41f)
        {
            PlayerPrefs.SetInt(data.dr.daily_reward_count_savename, loaded_data.daily_reward_count);
        }

        if (loaded_data.version >= 0.44f) // 펫 업데이트
        {
            // 펫 인덱스
            if (loaded_data.currnt_pet >= data.pm.pet.Length)
            {
                // An index at or past the scene's pet count falls back to 0. For example, with 6
                // pets a saved 6 becomes 0, while a saved 5 is kept.
                PlayerPrefs.SetInt(data.pm.currnt_pet_savename, 0);
            }
            else
            {
                PlayerPrefs.SetInt(data.pm.currnt_pet_savename, loaded_data.currnt_pet);
            }

            // 펫 레벨
            if (loaded_data.pet_lv.Length > data.pm.pet.Length)
            {
                // The two branches together write the shorter of the two lengths. A save with 8
                // levels against 6 scene pets writes indices 0 through 5.
                for (int i = 0; i < data.pm.pet.Length; i++)
                {
                    PlayerPrefs.SetInt(data.pm.pet[i].lv_savename, loaded_data.pet_lv[i]);
                }
            }
            else
            {
                for (int i = 0; i < loaded_data.pet_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.pm.pet[i].lv_savename, loaded_data.pet_lv[i]);
                }
            }

            // 영약 업그레이드
            PlayerPrefs.SetInt(data.pm.fire_element_savename, loaded_data.fire_element);
            // Each element upgrade has its own key on the pet manager.
            PlayerPrefs.SetInt(data.pm.water_element_savename, loaded_data.water_element);
            PlayerPrefs.SetInt(data.pm.earth_element_savename, loaded_data.earth_element);

            PlayerPrefs.SetInt(data.pet_dun.pet_ticket_savename, loaded_data.pet_ticket);
            PlayerPrefs.SetInt(data.pet_dun.pet_ticket_lv_savename, loaded_data.pet_ticket_lv);
            PlayerPrefs.SetInt(data.pet_dun.pet_ticket_refill_savename, loaded_data.pet_ticket_refill);
            // The week is stored as the saved string.
            PlayerPrefs.SetString(data.current_week_savename, loaded_data.week);
        }

        if (loaded_data.version >= 0.45f) // 영혼 흡수량
        {
            // 영혼흡수량
            PlayerPrefs.SetInt(data.st_atk_7.savename, loaded_data.stat_atk_7);
            // The two new stats from this version are written like the earlier ones, by each
            // stat's savename.
            PlayerPrefs.SetInt(data.st_atk_8.savename, loaded_data.stat_atk_8);
        }

        if(loaded_data.version >= 0.46f)
        {
            PlayerPrefs.SetInt(data.food_mgr.food_material_savename, loaded_data.food_material);
            PlayerPrefs.SetInt(data.food_mgr.dungeon_enter_count_savename, loaded_data.food_dungeon_enter_count);
            // The shorter of the save's food levels and the scene's foods decides the count.
            // food_buff_time must be at least as long as that count, since it shares the index.
            if (loaded_data.food_lv.Length > data.food_mgr.food.Length)
            {
                for (int i = 0; i < data.food_mgr.food.Length; i++)
                {
                    PlayerPrefs.SetInt(data.food_mgr.food[i].lv_savename, loaded_data.food_lv[i]);
                    PlayerPrefs.SetFloat(data.food_mgr.food[i].buff_time_savename, loaded_data.food_buff_time[i]);
                }
            }
            else
            {
                for (int i = 0; i < loaded_data.food_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.food_mgr.food[i].lv_savename, loaded_data.food_lv[i]);
                    PlayerPrefs.SetFloat(data.food_mgr.food[i].buff_time_savename, loaded_data.food_buff_time[i]);
                }
            }
        }

        if(loaded_data.version >= 0.47f)
        {
            // The saved gauntlet state is stored under the push_atk_state key.
            PlayerPrefs.SetInt("push_atk_state", loaded_data.guntlet_state);

            // The ruby log is restored as a single string.
            PlayerPrefs.SetString(data.ruby_log_savename, loaded_data.ruby_log);
        }

        if (loaded_data.version >= 0.48f) // 보물 영혼 확률
        {
            // 보물영혼흡수량
            PlayerPrefs.SetInt(data.st_drop_soul_7.savename, loaded_data.stat_dropsoul_7);
            // The second stat from this version is written by its savename, like the first.
            PlayerPrefs.SetInt(data.st_drop_soul_8.savename, loaded_data.stat_dropsoul_8);
        }

        if(loaded_data.version >= 0.49f) // 플탐기록
        {
            PlayerPrefs.SetInt(data.dev_mgr.play_time_savename, loaded_data.playtime);
            // Read back from the key just written, so new_playtime matches the restored play time.
            data.dev_mgr.new_playtime = PlayerPrefs.GetInt(data.dev_mgr.play_time_savename);

            PlayerPrefs.SetInt(data.stage_point_mgr.stage_point_savename, loaded_data.stage_point);
            PlayerPrefs.SetInt(data.st_stage_point_atk.savename, loaded_data.st_stage_point_atk_lv);
            PlayerPrefs.SetInt(data.st_stage_point_soul.savename, loaded_data.st_stage_point_soul_lv);
        }

        if (loaded_data.version >= 0.52f) // 궁극의검 시스템
        {
            // The ultimate stone log is restored as one string, along with the crawl and clear
            // counts.
            PlayerPrefs.SetString(data.jd.log_savename, loaded_data.ultimate_stone_log);
            PlayerPrefs.SetInt(data.jd.crawl_count_savename, loaded_data.jd_crawl_count);
            PlayerPrefs.SetInt(data.jd.boss_kill_savename, loaded_data.jd_clear_count);
        }

        if (loaded_data.version >= 0.53f)
        {
            // The experience value is stored under GameManager's own savename.
            PlayerPrefs.SetInt(data.exp_savename, loaded_data.exp);

            PlayerPrefs.SetInt(data.helper_box_mgr.helper_tutorial_savename, loaded_data.helper_tutorial);

            // The same out-of-range fallback as for the pet index. A saved helper index at or
            // beyond the helper count is stored as 0.
            if(loaded_data.current_melee_helper >= data.melee_helper_mgr.helper.Length)
            {
                PlayerPrefs.SetInt(data.melee_helper_mgr.current_helper_savename, 0);
            }
            else
            {
                PlayerPrefs.SetInt(data.melee_helper_mgr.current_helper_savename, loaded_data.current_melee_helper);
            }
            
            if (loaded_data.current_range_helper >= data.range_helper_mgr.helper.Length)
            {
                PlayerPrefs.SetInt(data.range_helper_mgr.current_helper_savename, 0);
            }
            else
            {
                PlayerPrefs.SetInt(data.range_helper_mgr.current_helper_savename, loaded_data.current_range_helper);
            }

            int cnt;

            // cnt is the smaller of the saved piece count and the scene's helper count. For
            // example, 5 saved pieces against 4 helpers gives cnt = 4.
            if (loaded_data.helper_melee_piece.Length > data.melee_helper_mgr.helper.Length)
            {
                cnt = data.melee_helper_mgr.helper.Length;
            }
            else
            {
                cnt = loaded_data.helper_melee_piece.Length;
            }
            // Starts at index 1, so helper 0 gets no level, grade or piece write. With cnt = 4,
            // helpers 1 through 3 are restored. The saved lv and grade arrays must reach cnt - 1.
            for (int i = 1; i < cnt; i++)
            {
                PlayerPrefs.SetInt(data.melee_helper_mgr.helper[i].lv_savename, loaded_data.helper_melee_lv[i]);
                PlayerPrefs.SetInt(data.melee_helper_mgr.helper[i].grade_savename, loaded_data.helper_melee_grade[i]);
                PlayerPrefs.SetInt(data.melee_helper_mgr.helper[i].piece_savename, loaded_data.helper_melee_piece[i]);
            }

            // The range helpers use the same min-length rule, reusing cnt.
            if (loaded_data.helper_range_piece.Length > data.range_helper_mgr.helper.Length)
            {
                cnt = data.range_helper_mgr.helper.Length;
            }
            else
            {
                cnt = loaded_data.helper_range_piece.Length;
            }

            // As with melee helpers, index 0 is skipped.
            for (int i = 1; i < cnt; i++)
            {
                PlayerPrefs.SetInt(data.range_helper_mgr.helper[i].lv_savename, loaded_data.helper_range_lv[i]);
                PlayerPrefs.SetInt(data.range_helper_mgr.helper[i].grade_savename, loaded_data.helper_range_grade[i]);
                PlayerPrefs.SetInt(data.range_helper_mgr.helper[i].piece_savename, loaded_data.helper_range_piece[i]);
            }

            // Exactly three boxes are restored, by fixed index. The helper box manager must hold
            // at least three.
            PlayerPrefs.SetString(data.helper_box_mgr.box[0].seed_savename, loaded_data.piece_box_0_seed);
            PlayerPrefs.SetString(data.helper_box_mgr.box[1].seed_savename, loaded_data.piece_box_1_seed);
            PlayerPrefs.SetString(data.helper_box_mgr.box[2].seed_savename, loaded_data.piece_box_2_seed);
            PlayerPrefs.SetInt(data.helper_box_mgr.box[0].current_seed_savename, loaded_data.piece_box_0_current_seed);
            PlayerPrefs.SetInt(data.helper_box_mgr.box[1].current_seed_savename, loaded_data.piece_box_1_current_seed);
            PlayerPrefs.SetInt(data.helper_box_mgr.box[2].current_seed_savename, loaded_data.piece_box_2_current_seed);
            
        }

        if(loaded_data.version >= 0.54f)
        {
        }

        if (loaded_data.version >= 0.55f)
        {
           
            // The two stage point boost values are written as plain integers.
            PlayerPrefs.SetInt(data.stage_point_mgr.sp_boost_savename, loaded_data.sp_boost);
            PlayerPrefs.SetInt(data.stage_point_mgr.sp_boost_state_savename, loaded_data.sp_boost_state);
        }

        if (loaded_data.version >= 0.56f)
        {

            // The skill states for the deal and buff managers are each written under that
            // manager's own savename.
            PlayerPrefs.SetInt(data.skill_mgr.rfp_skill_savename, loaded_data.rfp_skill_state_deal);
            PlayerPrefs.SetInt(data.buff_skill_mgr.rfp_skill_savename, loaded_data.rfp_skill_state_buff);

            // 퀘스트 시스템 수정으로 불러오기 멤버변수 추가
            PlayerPrefs.SetInt(data.qc.refresh_count_savename, loaded_data.new_quest_refresh_count);
            // Runs to the scene's quest count. All five saved new_quest arrays must hold at least
            // that many entries.
            for(int i=0; i< data.qc.quest.Length; i++)
            {
                PlayerPrefs.SetInt(data.qc.quest[i].clear_state_savename, loaded_data.new_quest_clear_state[i]);
                PlayerPrefs.SetInt(data.qc.quest[i].type_savename, loaded_data.new_quest_type[i]);
                PlayerPrefs.SetInt(data.qc.quest[i].reward_savename, loaded_data.new_quest_reward_type[i]);
                PlayerPrefs.SetInt(data.qc.quest[i].reward_num_savename, loaded_data.new_quest_reward_num[i]);
                PlayerPrefs.SetInt(data.qc.quest[i].goal_savename, loaded_data.new_quest_goal[i]);
            }

            // Only a true review state is stored, as 1.
            if (loaded_data.review_state)
            {
                PlayerPrefs.SetInt(data.mm.review_savename, 1);
            }

            PlayerPrefs.SetInt(data.bc.clear_count_savename, loaded_data.bot_checker_clear_count);
            // The bot checker clear speed is stored as a float.
            PlayerPrefs.SetFloat(data.bc.clear_speed_savename, loaded_data.bot_checker_clear_speed);
        }

        if (loaded_data.version >= 0.57f)
        {
            // Restores the rift stage, the bot checker fail count and the helper exchange count.
            PlayerPrefs.SetInt(data.rift_mgr.rift_stage_savename, loaded_data.rift_stage);
            PlayerPrefs.SetInt(data.bc.fail_count_savename, loaded_data.bot_checker_fail_count);

            PlayerPrefs.SetInt(data.helper_ex.exchange_count_savename, loaded_data.helper_exchange_count);
        }

        if (loaded_data.version >= 0.58f)
        {
            // The seven attack stats and four soul drop stats added in this version are written by
            // each stat object's savename.
            PlayerPrefs.SetInt(data.st_atk_9.savename, loaded_data.stat_atk_9);
            PlayerPrefs.SetInt(data.st_atk_10.savename, loaded_data.stat_atk_10);
            PlayerPrefs.SetInt(data.st_atk_11.savename, loaded_data.stat_atk_11);
            PlayerPrefs.SetInt(data.st_atk_12.savename, loaded_data.stat_atk_12);
            PlayerPrefs.SetInt(data.st_atk_13.savename, loaded_data.stat_atk_13);
            PlayerPrefs.SetInt(data.st_atk_14.savename, loaded_data.stat_atk_14);
            PlayerPrefs.SetInt(data.st_atk_15.savename, loaded_data.stat_atk_15);

            PlayerPrefs.SetInt(data.st_drop_soul_9.savename, loaded_data.stat_dropsoul_9);
            PlayerPrefs.SetInt(data.st_drop_soul_10.savename, loaded_data.stat_dropsoul_10);
            PlayerPrefs.SetInt(data.st_drop_soul_11.savename, loaded_data.stat_dropsoul_11);
            PlayerPrefs.SetInt(data.st_drop_soul_12.savename, loaded_data.stat_dropsoul_12);
        }

        if(loaded_data.version >= 0.59f)
        {
            // The background wall option is written under the option manager's key.
            PlayerPrefs.SetInt(data.om.bg_wall_savename, loaded_data.opti_bg_wall);
        }

        if(loaded_data.version >= 0.6f)
        {
            // The dungeon loop value is written under the dungeon manager's key.
            PlayerPrefs.SetInt(data.dungeon_mgr.dungeon_loop_savename, loaded_data.dungeon_loop);
        }

        if(loaded_data.version >= 0.62f)
        {
            // The relic lock loop also runs to the scene's relic count, so relic_lock must be at
            // least that long.
            PlayerPrefs.SetInt(data.dungeon_mgr.auto_exit_savename, loaded_data.dungeon_auto_exit);
            for (int i = 0; i < data.rm.relic.Length; i++)
            {
                PlayerPrefs.SetInt(data.rm.lock_savename + i, loaded_data.relic_lock[i]);
            }
            PlayerPrefs.SetInt(data.st_stage_point_atk_2.savename, loaded_data.st_stage_point_atk_lv_2);
            PlayerPrefs.SetInt(data.st_stage_point_atk_3.savename, loaded_data.st_stage_point_atk_lv_3);
            PlayerPrefs.SetInt(data.st_stage_point_soul_2.savename, loaded_data.st_stage_point_soul_lv_2);
            PlayerPrefs.SetInt(data.st_stage_point_soul_3.savename, loaded_data.st_stage_point_soul_lv_3);
            PlayerPrefs.SetInt(data.st_stage_point_crit_dmg.savename, loaded_data.st_stage_point_crit_dmg_lv);
            PlayerPrefs.SetInt(data.st_stage_point_soulatk_dmg.savename, loaded_data.st_stage_point_soul_atk_dmg_lv);
        }

        if(loaded_data.version >= 0.63f)
        {
        }

        if(loaded_data.version >= 0.64f)
        {
            #region 강화 퍼크 정보 불러오기
            // 각 퍼크별로 퀘스트의 진행도 불러오기
            string tempHeader;
            // 분노유발
            tempHeader = EPerkType.Rage.ToString();

            // Each perk's progress array is skipped when null. Keys join the perk type's name, the
            // requirement savename and the index; for example, Rage at index 2 gives "Rage" +
            // savename + "2". Each value goes through Convert.ToInt32 before storage.
            if(loaded_data.PerkQuestProgress_Rage != null)
            {
                for (int i = 0; i < loaded_data.PerkQuestProgress_Rage.Length; i++)
                {
                    PlayerPrefs.SetInt(tempHeader + data.perk_quest_mgr.PerkQuest_Requirement_savename + i,
                        System.Convert.ToInt32(loaded_data.PerkQuestProgress_Rage[i]));
                }

            }
            // 처형
            tempHeader = EPerkType.Execute.ToString();

            if (loaded_data.PerkQuestProgress_Excute != null)
            {
                for (int i = 0; i < loaded_data.PerkQuestProgress_Excute.Length; i++)
                {
                    PlayerPrefs.SetInt(tempHeader + data.perk_quest_mgr.PerkQuest_Requirement_savename + i,
                        System.Convert.ToInt32(loaded_data.PerkQuestProgress_Excute[i]));
                }
                    
            }

            // 영혼 치명타
            tempHeader = EPerkType.SoulCrit.ToString();

            if (loaded_data.PerkQuestProgress_SoulCrit != null)
            {
                for (int i = 0; i < loaded_data.PerkQuestProgress_SoulCrit.Length; i++)
                {
                    PlayerPrefs.SetInt(tempHeader + data.perk_quest_mgr.PerkQuest_Requirement_savename + i,
                        System.Convert.ToInt32(loaded_data.PerkQuestProgress_SoulCrit[i]));
                }

            }

            // 그림자
            tempHeader = EPerkType.Shadow.ToString();

            if (loaded_data.PerkQuestProgress_Shadow != null)
            {
                for (int i = 0; i < loaded_data.PerkQuestProgress_Shadow.Length; i++)
                {
                    PlayerPrefs.SetInt(tempHeader + data.perk_quest_mgr.PerkQuest_Requirement_savename + i,
                        System.Convert.ToInt32(loaded_data.PerkQuestProgress_Shadow[i]));
                }
            }
                
            #endregion 강화 퍼크 정보 불러오기

            #region 강화 퍼크 정보 불러오기
            // 전역 강화 퍼크
            PlayerPrefs.SetInt(data.perkSuperMgr.global_perk_mgr.lv_savename, loaded_data.perk_global_lv);
            // The global perk's level and experience are written first, then its sub-perk levels,
            // if the save has them.
            PlayerPrefs.SetInt(data.perkSuperMgr.global_perk_mgr.exp_savename, loaded_data.perk_global_exp);
            // Sub-perk arrays are null-checked and bounded by the save's length. The manager's
            // perk list must be at least that long, because it is indexed by the same i.
            if (loaded_data.perk_global_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_global_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.global_perk_mgr.perk[i].lv_savename, loaded_data.perk_global_subperk_lv[i]);
                }

            }
            

            // 분노 유발
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_rage.lv_savename, loaded_data.perk_rage_lv);
            // The rage, execute, soul crit and shadow perks below repeat this pattern: level,
            // experience, then sub-perk levels when the array is not null.
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_rage.exp_savename, loaded_data.perk_rage_exp);
            
            if (loaded_data.perk_rage_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_rage_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.perk_rage.perk[i].lv_savename, loaded_data.perk_rage_subperk_lv[i]);
                }

            }
            
            // 처형
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_execute.lv_savename, loaded_data.perk_excute_lv);
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_execute.exp_savename, loaded_data.perk_excute_exp);
            if (loaded_data.perk_excute_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_excute_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.perk_execute.perk[i].lv_savename, loaded_data.perk_excute_subperk_lv[i]);
                }

            }
            // 영혼 치명타
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_soulcrit.lv_savename, loaded_data.perk_soulcrit_lv);
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_soulcrit.exp_savename, loaded_data.perk_soulcrit_exp);
            if (loaded_data.perk_soulcrit_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_soulcrit_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.perk_soulcrit.perk[i].lv_savename, loaded_data.perk_soulcrit_subperk_lv[i]);
                }
            }

            // 그림자
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_shadow.lv_savename, loaded_data.perk_shadow_lv);
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_shadow.exp_savename, loaded_data.perk_shadow_exp);
            if (loaded_data.perk_shadow_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_shadow_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.perk_shadow.perk[i].lv_savename, loaded_data.perk_shadow_subperk_lv[i]);
                }

            }
            
            

            // 현재 장착한거 불러오기
            PlayerPrefs.SetInt(data.perkSuperMgr.CURRENT_PERK_MGR_SAVENAME, loaded_data.current_perk_equipped);
            #endregion 강화 퍼크 정보 불러오기
        }
        if(loaded_data.version >= 0.65f)
        {
            #region 제대의 문턱 불러오기
            // The stage jump and second rp multiplier artifacts follow the unlock-then-level
            // pattern.
            if (loaded_data.arti_stagejump_open)
            {
                PlayerPrefs.SetInt(data.arti_stage_jump.lockname, 1);
            }

            PlayerPrefs.SetInt(data.arti_stage_jump.savename, loaded_data.arti_stagejump_lv);
            #endregion 제대의 문턱 불러오기

            #region 제의 계약 불러오기
            if (loaded_data.arti_rpmult2_open)
            {
                PlayerPrefs.SetInt(data.arti_rpmult_2.lockname, 1);
            }
            PlayerPrefs.SetInt(data.arti_rpmult_2.savename, loaded_data.arti_rpmult2_lv);
            #endregion 제의 계약 불러오기
        }

        if (loaded_data.version >= 0.66f)
        {
            // 특별 세팅 없음
        }

        if (loaded_data.version >= 0.67f)
        {
            // The skill bubble option comes first, then the DuelBlade perk data, laid out the same
            // way as the 0.64 perks.
            PlayerPrefs.SetInt(data.om.skillBubbleSavename, loaded_data.opti_skill_bubble);

            #region 강화 퍼크 정보 불러오기
            // 각 퍼크별로 퀘스트의 진행도 불러오기
            string tempHeader;
            // 양손검 전문화
            tempHeader = EPerkType.DuelBlade.ToString();

            // The key is built the same way as the other perk quest keys, with DuelBlade as the
            // header.
            if (loaded_data.PerkQuestProgress_duelblade != null)
            {
                for (int i = 0; i < loaded_data.PerkQuestProgress_duelblade.Length; i++)
                {
                    PlayerPrefs.SetInt(tempHeader + data.perk_quest_mgr.PerkQuest_Requirement_savename + i,
                        System.Convert.ToInt32(loaded_data.PerkQuestProgress_duelblade[i]));
                }

            }
            #endregion 강화 퍼크 정보 불러오기

            #region 강화 퍼크 정보 불러오기

            // The DuelBlade level and experience are written before its null-checked sub-perk
            // levels.
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_DuelBlade.lv_savename, loaded_data.perk_duelblade_lv);
            PlayerPrefs.SetInt(data.perkSuperMgr.perk_DuelBlade.exp_savename, loaded_data.perk_duelblade_exp);
            if (loaded_data.perk_duelblade_subperk_lv != null)
            {
                for (int i = 0; i < loaded_data.perk_duelblade_subperk_lv.Length; i++)
                {
                    PlayerPrefs.SetInt(data.perkSuperMgr.perk_DuelBlade.perk[i].lv_savename, loaded_data.perk_duelblade_subperk_lv[i]);
                }
            }
            #endregion 강화 퍼크 정보 불러오기
        }

        if (loaded_data.version >= 0.68f)
        {
            // The month key name comes from the MonthCheck singleton, so that instance must exist
            // when this runs.
            PlayerPrefs.SetString(MonthCheck.instance.LAST_MONTH_SAVENAME, loaded_data.lastMonth);
            PlayerPrefs.SetInt(data.king_reward.HIGHEST_REWARDED_STAGE_SAVENAME, loaded_data.kingsReward_HighestRewardedStage);
            if (loaded_data.hideMaxLvStat)
            {
                PlayerPrefs.SetInt(data.ssm.HIDE_MAXLV_STAT_SAVENAME, 1);
            }
            // Save fields numbered from 1 map to zero-based array slots: stat_atk_16 goes to
            // stat_atk[15], and stat_dropsoul_13 goes to stat_drop_soul[12].
            PlayerPrefs.SetInt(data.ssm.stat_atk[15].savename, loaded_data.stat_atk_16);
            PlayerPrefs.SetInt(data.ssm.stat_atk[16].savename, loaded_data.stat_atk_17);
            PlayerPrefs.SetInt(data.ssm.stat_atk[17].savename, loaded_data.stat_atk_18);
            PlayerPrefs.SetInt(data.ssm.stat_atk[18].savename, loaded_data.stat_atk_19);
            PlayerPrefs.SetInt(data.ssm.stat_atk[19].savename, loaded_data.stat_atk_20);
            PlayerPrefs.SetInt(data.ssm.stat_drop_soul[12].savename, loaded_data.stat_dropsoul_13);
            PlayerPrefs.SetInt(data.ssm.stat_drop_soul[13].savename, loaded_data.stat_dropsoul_14);
            PlayerPrefs.SetInt(data.ssm.stat_drop_soul[14].savename, loaded_data.stat_dropsoul_15);
            // 패키지 정보 불러오기
            for(int i = 0; i < data.cash_mgr.package_savename.Length && i < loaded_data.pack_2019_03_buy_count.Length; i++)
            {
                // One purchase count is read per package savename, as far as the save's array
                // reaches.
                PlayerPrefs.SetInt(data.cash_mgr.package_savename[i], loaded_data.pack_2019_03_buy_count[i]);
            }
        }

        if (loaded_data.version >= 0.71f)
        {
            // The monthly spend total is written under a key taken from the MonthCheck singleton.
            PlayerPrefs.SetInt(MonthCheck.instance.MONTHLY_SPEND_CASH_SAVENAME, loaded_data.monthlySpendCash);

            // A null or empty list is not written, so the device keeps whatever notification
            // history it already had.
            if (!string.IsNullOrEmpty(loaded_data.usedPushIdListJson))
            {
                
                PlayerPrefs.SetString("notiftication_history_json", loaded_data.usedPushIdListJson);
            }
        }

        if (loaded_data.version >= 0.73f)
        {
            PlayerPrefs.SetInt(data.st_stage_point_atk_4.savename, loaded_data.st_stage_point_atk_lv_4);
            PlayerPrefs.SetInt(data.st_stage_point_atk_5.savename, loaded_data.st_stage_point_atk_lv_5);
            PlayerPrefs.SetInt(data.st_stage_point_atk_6.savename, loaded_data.st_stage_point_atk_lv_6);
            PlayerPrefs.SetInt(data.st_stage_point_soul_4.savename, loaded_data.st_stage_point_soul_lv_4);
            PlayerPrefs.SetInt(data.st_stage_point_soul_5.savename, loaded_data.st_stage_point_soul_lv_5);
            PlayerPrefs.SetInt(data.st_stage_point_soul_6.savename, loaded_data.st_stage_point_soul_lv_6);

            PlayerPrefs.SetInt(data.st_stage_point_crit_dmg_2.savename, loaded_data.st_stage_point_crit_dmg_lv_2);
            PlayerPrefs.SetInt(data.st_stage_point_crit_dmg_3.savename, loaded_data.st_stage_point_crit_dmg_lv_3);
            PlayerPrefs.SetInt(data.st_stage_point_soulatk_dmg_2.savename, loaded_data.st_stage_point_soul_atk_dmg_lv_2);
            PlayerPrefs.SetInt(data.st_stage_point_soulatk_dmg_3.savename, loaded_data.st_stage_point_soul_atk_dmg_lv_3);


            // 3월 이벤트 보유재화량 불러오기
            PlayerPrefs.SetInt(Event201902.instance.eventItem_savename, loaded_data.event201903_event_item);

            // Runs to the event store's length. The saved buy count array must be at least that
            // long.
            for (int i = 0; i < Event201902.instance.eventStore.Length; i++)
            {
                PlayerPrefs.SetInt(Event201902.instance.eventStore[i].itemBuyCountSavename, loaded_data.event201903_reward_item_buy_count[i]);
            }

            // The latest order id is stored as the saved string.
            PlayerPrefs.SetString(data.cash_mgr.LASTEST_ORDER_ID_SAVENAME, loaded_data.lastestOrderId);
        }

        if (loaded_data.version >= 0.75f)
        {
            PlayerPrefs.SetInt(data.info.TOTAL_DUNGEON_CLEAR_SAVENAME, loaded_data.totalDungeonClear);

            // The gacha shop, gacha manager and epic sword manager singletons all have to exist by
            // now, since their key names are read from them.
            PlayerPrefs.SetInt(EpicSwordGachaShop.instance.GACHA_X1_BUY_COUNT_SAVENAME, loaded_data.epicSword_GachaX1BuyCount);
            PlayerPrefs.SetInt(EpicSwordGachaShop.instance.GACHA_X5_BUY_COUNT_SAVENAME, loaded_data.epicSword_GachaX5BuyCount);

            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_X1_USE_COUNT_SAVENAME, loaded_data.epicSword_GachaX1UseCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_X5_USE_COUNT_SAVENAME, loaded_data.epicSword_GachaX5UseCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_BONUS_USE_COUNT_SAVENAME, loaded_data.epicSword_BonusGachaUseCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_TOTAL_USE_COUNT_SAVENAME, loaded_data.epicSword_TotalGachaUseCount);

            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.NORMAL_GACHA_EA_SAVENAME, loaded_data.epicSword_SealedSword);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.BONUS_GACHA_POINT_SAVENAME, loaded_data.epicSword_BonusPoint);
            // Both gacha seed states and the equipped sword and inventory data are restored as
            // strings, as saved.
            PlayerPrefs.SetString(EpicSwordGachaManager.instance.NORMAL_GACHA_SEED_STATE_SAVENAME, loaded_data.epicSword_GachaNormalSeed);
            PlayerPrefs.SetString(EpicSwordGachaManager.instance.BONUS_GACHA_SEED_STATE_SAVENAME, loaded_data.epicSword_GachaBonusSeed);

            PlayerPrefs.SetString(EpicSwordManager.instance.curEquipSwordSaveName, loaded_data.epicSword_Current_Equip);
            PlayerPrefs.SetString(EpicSwordManager.instance.userEpicSwordInventorySaveName, loaded_data.epicSword_Inventory_Data);

            // Any positive value marks the tutorial done with 1; zero writes nothing.
            if(loaded_data.epicSword_tutorial > 0)
            {
                PlayerPrefs.SetInt("tutorial_epic_sword_system", 1);
            }
        }

        if (loaded_data.version >= 0.76f)
        {
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.S_GRADE_HON_GET_COUNT_SAVENAME, loaded_data.epicSword_SGradeHonGetCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.A_GRADE_HON_GET_COUNT_SAVENAME, loaded_data.epicSword_AGradeHonGetCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.B_GRADE_HON_GET_COUNT_SAVENAME, loaded_data.epicSword_BGradeHonGetCount);
            PlayerPrefs.SetInt(EpicSwordGachaManager.instance.C_GRADE_HON_GET_COUNT_SAVENAME, loaded_data.epicSword_CGradeHonGetCount);

            // The FCM singleton supplies the key name for the total count.
            PlayerPrefs.SetInt(FCM.instance.TOTAL_FCM_GET_COUNT_SAVENAME, loaded_data.totalFCMGetCount);
        }

        if(loaded_data.version >= 0.78f)
        {
            // All eight tower dungeon values are plain integers, under key names read from the
            // TowerDungeonManager singleton.
            PlayerPrefs.SetInt(TowerDungeonManager.instance.TOWER_DUNGEON_TICKET_COUNT_SAVENAME, loaded_data.towerDungeon_ticketCount);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME, loaded_data.towerDungeon_ticketRefillCount);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.CURRENT_GRADE_SAVENAME, loaded_data.towerDungeon_grade);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.HIGHEST_FLOOR_SAVENAME, loaded_data.towerDungeon_highestFloor);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.ENTER_COUNT_SAVENAME, loaded_data.towerDungeon_enterCount);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.CLEAR_COUNT_SAVENAME, loaded_data.towerDungeon_clearCount);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.CLEAR_REWARD_GET_COUNT_SAVENAME, loaded_data.towerDungeon_clearRewardCount);
            PlayerPrefs.SetInt(TowerDungeonManager.instance.REPEAT_REWARD_GET_COUNT_SAVENAME, loaded_data.towerDungeon_repeatRewardCount);
        }

        // 0.31 버전 통합으로 인한 리셋
        if(float.Parse(Application.version, System.Globalization.CultureInfo.InvariantCulture) > 0.31f && loaded_data.version < 0.32f)
        {
            // The surrounding check compares the running app's version, parsed with the invariant
            // culture, with the save's version. It runs after every block above, so it overrides
            // the soul written earlier. With an app version of 0.5 and a save at 0.3, soul is
            // zeroed in memory and in PlayerPrefs, and swordsmanship is set to 1. A save at 0.32
            // or later skips it.
            data.soul = (Keiwando.BigInteger.BigInteger)0;
            PlayerPrefs.SetString("soul", "0");
            PlayerPrefs.SetInt(data.st_swordsmanship.savename, 1);
        }

        // The main scene is requested a second time here, after every write above. The first
        // request was made in OnCompleteLoadData before any of them.
        LoadingSceneManager.LoadScene("main");
    }

    public void GoToTitle()
    {
        // Goes to the title scene directly through SceneManager, not through LoadingSceneManager.
        SceneManager.LoadScene("title");
    }
}
