/*
 * Runs a recurring in-game mail pickup. While the game is in field mode, a chained coroutine
 * counts down a random delay, with each tick waiting one second scaled by gm.time_mult. It then
 * shows either a "king" mail, which carries a ruby reward tied to the ad manager, or an ordinary
 * mail, which carries a soul reward. A second countdown, stored in PlayerPrefs, controls when king
 * mail becomes guaranteed. Opening the mail picks a character, script and reward and updates
 * counters, Get_Reward pays out, and Close restarts the cycle.
 */
using Keiwando.BigInteger;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MailManager : MonoBehaviour {

    private GameManager gm;

    public bool king;

    public GameObject obj_mail;
    public GameObject obj_window;
    public GameObject obj_king_menu;
    public GameObject obj_normal_menu;

    public Image img_face;
    public Image img_reward_type;

    public Text txt_name;
    public Text txt_info;
    public Text txt_reward;

    private int reward_ruby;
    private BigInteger reward_soul;
    private reward_type rt;
    private enum reward_type : int { none, ruby, soul };
    private float ruby_chance;

    public Mail_Character[] data_character;

    /// <summary>
    /// Awake overwrites these with 10 and 20, so Inspector values are replaced. The delay is
    /// counted in ticks rather than raw seconds.
    /// </summary>
    public float min_time, max_time;
    /// <summary>
    /// Decremented once per tick, and the mail fires once it reaches 0 or below. For example, 13.4
    /// reaches 0.4 after 13 ticks and fires on the 14th tick at -0.6.
    /// </summary>
    public float ran_mail_time;

    /// <summary>
    /// King mail is chosen when a roll in [0,100) is at least this threshold. A value of 85 gives
    /// about 15%, 0 always picks king, and 101 never does.
    /// </summary>
    private float king_chacne;

    private IEnumerator Cor_Current_Mail_Timer;

    public string ad_timer_savename;
    /// <summary>
    /// Counts down one per tick and is reset to ad_timer_origin (720) whenever a king mail is
    /// rolled.
    /// </summary>
    public float ad_timer;
    public float ad_timer_origin;
    private IEnumerator Cor_Current_Ad_Timer;

    void Awake() {
        gm = GameManager.instance;
        min_time = 10f;
        max_time = 20f;
        ad_timer_origin = 720f;
        // On first run this seeds the save with the full 720 wait, so GetFloat has a value to
        // read.
        if (!PlayerPrefs.HasKey(ad_timer_savename)) PlayerPrefs.SetFloat(ad_timer_savename, ad_timer_origin);
        ad_timer = PlayerPrefs.GetFloat(ad_timer_savename);
        Cor_Current_Ad_Timer = Cor_Ad_Timer();
        StartCoroutine(Cor_Current_Ad_Timer);

        // Each index 0–5 is bound to its own language table, so data_character needs at least six
        // entries. Index 0 is the king character.
        for (int a = 0; a < data_character.Length; a++) gm.Language_Changer(gm.ep.ld_mail_name, a, ref data_character[a].character_name);
        for (int a = 0; a < data_character[0].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_wizard, a, ref data_character[0].character_script[a]);
        for (int a = 0; a < data_character[1].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_king, a, ref data_character[1].character_script[a]);
        for (int a = 0; a < data_character[2].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_guild, a, ref data_character[2].character_script[a]);
        for (int a = 0; a < data_character[3].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_oldman, a, ref data_character[3].character_script[a]);
        for (int a = 0; a < data_character[4].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_blacksmith, a, ref data_character[4].character_script[a]);
        for (int a = 0; a < data_character[5].character_script.Length; a++) gm.Language_Changer(gm.ep.ld_mail_merchant, a, ref data_character[5].character_script[a]);

        Reset_Mail_Timer();
    }

    public void Open_Mail() {
        gm.Play_SoundEff("Paper");

        obj_mail.SetActive(false);
        obj_window.SetActive(true);

        // Escape routes to Get_Reward, so dismissing with Escape still pays out and closes the
        // window.
        OnEsc esc = new OnEsc();
        esc.AddListener(() => Get_Reward());
        EscapeKeyHandler.instance.AddEscDelgate(esc);

        Count_Character();
        Count_Reward();

        gm.qm.mail_count++;
        gm.daily_quest.count[6]++;
        gm.qc.Add_Got_Mail_Count();
        gm.info.total_mail++;
        PlayerPrefs.SetInt("total_mail", gm.info.total_mail);
        gm.info.info_total_mail.text = string.Format("{0}", gm.info.total_mail);
    }

    private void Count_Character() {
        if (king) { // King
            img_face.sprite = Resources.Load<Sprite>("Mail/mail_face_" + 0);
            txt_name.text = data_character[0].character_name;

            int ran_script = Random.Range(0, data_character[0].character_script.Length);
            txt_info.text = data_character[0].character_script[ran_script];

        } else { // Not King
            // Random.Range with ints excludes the maximum, so this picks 1..Length-1 and never the
            // king character at 0. The sprite name uses the same index.
            int ran_character = Random.Range(1, data_character.Length);
            img_face.sprite = Resources.Load<Sprite>("Mail/mail_face_" + ran_character);
            txt_name.text = data_character[ran_character].character_name;

            int ran_script = Random.Range(0, data_character[ran_character].character_script.Length);
            txt_info.text = data_character[ran_character].character_script[ran_script];
        }
    }

    private void Count_Reward() {
        if (king) { // King
            rt = reward_type.ruby;
            reward_ruby = gm.ad_mgr.reward_ruby;
            img_reward_type.sprite = Resources.Load<Sprite>("Icon/ruby");
            txt_reward.text = string.Format("{0}", reward_ruby);
            // Starts another ad countdown chain without stopping the stored one first.
            Cor_Current_Ad_Timer = Cor_Ad_Timer();
            StartCoroutine(Cor_Current_Ad_Timer);
        } else { // Not King
            rt = reward_type.soul;
            reward_soul = new BigInteger("0");
            gm.Count_Drop_Soul();
            // Count_Drop_Soul runs first so no_buffed_drop_soul is current. The reward is three
            // times that value.
            reward_soul = gm.no_buffed_drop_soul * (BigInteger)3;
            img_reward_type.sprite = Resources.Load<Sprite>("Icon/soul");
            txt_reward.text = gm.bigIntStringfier.ConvertToLogZipStr(reward_soul);
        }
    }

    public void Get_Reward() {
        if(king) { // King
            // King mail pays only through ad_mgr.Get_Reward when skip is true (ads off). Otherwise
            // nothing is paid here.
            if (gm.ad_mgr.skip) {
                gm.ad_mgr.Get_Reward();
            }
        } else {
            switch (rt) {
                case reward_type.none: break;
                case reward_type.soul:
                    {
                        gm.soul += reward_soul;
                        gm.as_cash.Play();
                        break;
                    }
            }
            // Clearing rt means a repeated call adds no more soul until the next mail is opened.
            rt = reward_type.none;
        }

        Close();
    }

    public void Close() {
        Reset_Mail_Timer();
        obj_window.SetActive(false);
        obj_normal_menu.SetActive(false);
        obj_king_menu.SetActive(false);
    }

    #region Mail Timer
    public void Reset_Mail_Timer() {
        if (Cor_Current_Mail_Timer != null) StopCoroutine(Cor_Current_Mail_Timer);
        obj_mail.SetActive(false);
        obj_window.SetActive(false);
        // Only the field game type schedules mail. In any other mode the icon stays hidden and no
        // mail timer runs.
        switch (gm.sm.gt) {
            case SpawnManager.game_type.field:
                ran_mail_time = Random.Range(min_time, max_time);
                Cor_Current_Mail_Timer = Cor_Mail_Timer();
                StartCoroutine(Cor_Current_Mail_Timer);
                if(ad_timer > 0) {
                    // Stopping before restarting keeps a single chain decrementing ad_timer. Two
                    // chains would drain it twice as fast.
                    if (Cor_Current_Ad_Timer != null) StopCoroutine(Cor_Current_Ad_Timer);
                    Cor_Current_Ad_Timer = Cor_Ad_Timer();
                    StartCoroutine(Cor_Current_Ad_Timer);
                }
                break;
        }
    }

    private IEnumerator Cor_Mail_Timer() {
        yield return new WaitForSeconds(1f*gm.time_mult);
        ran_mail_time--;
        if (ran_mail_time <= 0) {
            obj_king_menu.SetActive(false);
            obj_normal_menu.SetActive(false);
            // Check Ads Exist
            if (Advertisement.IsReady("rewardedVideo")) {
                king_chacne = 85; // 15%
                // When ads are ready and the ad countdown has run out, king mail is guaranteed.
                if (ad_timer <= 0) king_chacne = 0; // 100%
            } else {
                king_chacne = 101; // 0%
            }
            float ran = Random.Range(0f, 100f);
            if (ran >= king_chacne) { // King
                king = true;
                obj_mail.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/mail_box");
                // With ads off (skip true), king mail shows the normal menu instead of the king
                // menu.
                switch (gm.ad_mgr.skip) {
                    case false: // Ads ON
                        obj_king_menu.SetActive(true);
                        break;
                    case true: // Ads OFF
                        obj_normal_menu.SetActive(true);
                        break;
                } 
                // Rolling a king mail ends the ad countdown and saves the full 720 wait again.
                if (Cor_Current_Ad_Timer != null) StopCoroutine(Cor_Current_Ad_Timer);
                PlayerPrefs.SetFloat(ad_timer_savename, ad_timer_origin);
                ad_timer = PlayerPrefs.GetFloat(ad_timer_savename);
            } else { // Not King
                king = false;
                obj_mail.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/mail");
                obj_normal_menu.SetActive(true);
            }
            
            
            obj_mail.SetActive(true);

        } else {
            // Not yet due, so a fresh instance of this coroutine is started for the next tick and
            // stored for later stopping.
            if (Cor_Current_Mail_Timer != null) StopCoroutine(Cor_Current_Mail_Timer);
            Cor_Current_Mail_Timer = Cor_Mail_Timer();
            StartCoroutine(Cor_Current_Mail_Timer);
        }
    }
    #endregion

    private IEnumerator Cor_Ad_Timer() {
        yield return new WaitForSeconds(1f*gm.time_mult);
        ad_timer--;
        // The chain ends itself at zero, and ad_timer stays there until a king mail resets it.
        if (ad_timer > 0) {
            Cor_Current_Ad_Timer = Cor_Ad_Timer();
            StartCoroutine(Cor_Current_Ad_Timer);
        }
    }
}
