/*
 * Implements the Shadow perk tree. Equipping spawns a ShadowMonster that attacks on a timer
 * through a coroutine run on this component, and unequipping removes it. Perk_Shadow holds the
 * shared combat numbers (attack_dmg, critDmg, critChance, atkDelay) and recomputes them whenever a
 * buff starts or ends. ShadowMonster reads them on each hit. Perk 1 adds a bonus hit every
 * perk1_ActiveCountMax hits, perk 2 is a buff charged by critical hits and started manually, perk
 * 4 is a timed damage buff, and perk 5 is a single strike scaled from critDmg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Perk_Shadow : PerkManager
{
    private GameManager gm
    {
        get
        {
            return GameManager.instance;
        }
    }

    public Animator anim_shadow_monster;

    [HideInInspector]
    public ShadowMonster shadow_cur;
    [HideInInspector]
    public float atkDelay;


    /// <summary>
    /// Perk 4 buff duration in seconds; each trigger resets the remaining time to this value.
    /// </summary>
    private const float PERK4_TIME_ORIGIN = 10.0f;
    private const float CRIT_CHANCE_ORIGIN = 0.0f;
   
    /// <summary>
    /// Number of calls to Activate_Perk_1 needed before its bonus hit fires.
    /// </summary>
    public int perk1_ActiveCountMax = 20;
    [HideInInspector]
    public int perk1_ActiveCountCur;

    /// <summary>
    /// Charge needed before perk 2 can be started. Each crit adds perk2_ChargeAmount, so with the
    /// defaults 100 crits fill it.
    /// </summary>
    public int perk2_ChargeCountMax = 100;
    [HideInInspector]
    public int perk2_ChargeCountCur;
    [HideInInspector]
    public bool isPerk2Ready;
    [HideInInspector]
    public bool isPerk2Active;
    public int perk2_ChargeAmount = 1;
    /// <summary>
    /// Perk 2 buff length in seconds. The timer removes 0.5 per tick, so the buff lasts 40 ticks.
    /// </summary>
    private const float PERK2_TIME_ORIGIN = 20.0f;

    [HideInInspector]
    public float perk2_TimeCur;

    [HideInInspector]
    public float perk4_TimeCur;
    [HideInInspector]
    public BigInteger attack_dmg = new BigInteger(0);
    [HideInInspector]
    public BigInteger critDmg = new BigInteger(0);
    [HideInInspector]
    public float critChance;
    [HideInInspector]
    public int critDmgMult;
    /// <summary>
    /// Set by the skill animations in ShadowMonster. While it is true, Play_Anim_Atk skips the
    /// normal attack animation.
    /// </summary>
    [HideInInspector]
    public bool isSpecialMotionPlaying;
    [HideInInspector]
    public bool isPerkActive_4;

    public GameObject objPerk2;
    public Image imgPerk2Gauge;
    public Image btnPerk2;


    public GameObject objPerk3;

    public GameObject[] effAttack;
    public GameObject effSkillDeal;
    public GameObject effSkillBuff;
    public GameObject effBuffWing;
    public GameObject effSoulAtk;
    public GameObject effSoulAtkSpike;
    public GameObject effDealSkill;

    private IEnumerator CorCurrentPerk2Timer;
    private IEnumerator CorCurrentPerk4Timer;

    public override void Equip_Perk()
    {
        CreateShadow();
    }

    public override void Off_Perk()
    {
        KillShadow();
    }

    public void CreateShadow()
    {
        // Returning early stops repeated equips from starting a second attack loop.
        if (shadow_cur != null) return;
        // StartCoroutine runs the attack loop up to its first wait immediately. That first wait
        // therefore uses the atkDelay held before CountAtkDelay below runs.
        shadow_cur = new ShadowMonster(anim_shadow_monster, this);
        Active_Perk_2();
        Active_Perk_3();
        CountAtkDelay();
    }

    public void KillShadow()
    {
        if (shadow_cur == null) return;
        // Counters and charge are cleared so a re-equipped shadow starts from zero. The calls
        // after Kill hide or refresh the perk 2 and 3 UI and recompute damage.
        perk1_ActiveCountCur = 0;
        perk2_ChargeCountCur = 0;
        perk2_TimeCur = 0;
        isPerk2Ready = false;
        shadow_cur.Kill();
        shadow_cur = null;
        Active_Perk_2();
        Active_Perk_3();
    }

    /// <summary>
    /// Builds attack_dmg from the unbuffed soul attack damage and stacks the active bonuses in
    /// order. Each += uses the already raised value, so bonuses compound instead of each adding to
    /// the base. critDmg is attack_dmg plus a share from perk[0].amount_2, which Count_Amount_2
    /// sets to perk 0's level times 100. When perk 0 is inactive nothing is recomputed and the
    /// previous values stay.
    /// </summary>
    public void CountAttackDamage()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 0))
        {
            attack_dmg = new BigInteger(0);
            attack_dmg = gm.no_buffed_soulatk_dmg;
            if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 2) && isPerk2Active)
            {
                attack_dmg += gm.nc.BigIntPercent(attack_dmg,100, perkSuperMgr.GetAmount<int>(EPerkType.Shadow, 2) / 100);
            }

            if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 3))
            {
                attack_dmg += gm.nc.BigIntPercent(attack_dmg,1, perkSuperMgr.GetAmount<int>(EPerkType.Shadow, 3));
            }

            if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 4) && isPerkActive_4)
            {
                attack_dmg += gm.nc.BigIntPercent(attack_dmg,1, perkSuperMgr.GetAmount<int>(EPerkType.Shadow, 4));
            }

            critDmg = new BigInteger(0);
          
            critDmg = attack_dmg;
            critDmg += gm.nc.BigIntPercent(attack_dmg,100, new BigInteger(perk[0].amount_2) / 100);
            
           // In the static damage zone both values are replaced with fixed numbers, whatever perks
           // are active.
           if(gm.sm.staticDmgZone)
            {
                attack_dmg = 50;
                critDmg = 100;
            }
        }
    }

    private void CountCritChance()
    {
        // Recomputed from zero each time. Perk 3's amount_2 is its level times 10, so level 2
        // gives 20, which IsCritAttack compares against a 0–99 roll.
        critChance = CRIT_CHANCE_ORIGIN;
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 3))
        {
            critChance += float.Parse(perk[3].amount_2);
        }
    }

    public void CountAtkDelay()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 0))
        {
            // The base delay comes from perk 0. While the perk 2 buff runs it is cut by
            // perk[2].amount_2 percent, so 2.0 seconds with perk 2 at level 3 ("30") becomes 1.4.
            // ShadowMonster reads atkDelay at the start of each wait, so a change applies from the
            // next hit.
            atkDelay = gm.perkSuperMgr.GetAmount<float>(EPerkType.Shadow, 0);
            if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 2) && isPerk2Active)
            {
                atkDelay -= atkDelay * (float.Parse(perk[2].amount_2) / 100.0f);
            }
        }
    }

    public void Activate_Perk_1()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 1))
        {
            // Counts calls. On reaching the maximum it deals one extra red hit built from
            // attack_dmg, plays the soul attack animation and restarts the count.
            perk1_ActiveCountCur++;
            if (perk1_ActiveCountCur >= perk1_ActiveCountMax)
            {
                BigInteger dmg = attack_dmg;
                dmg += gm.nc.BigIntPercent(attack_dmg,10, perkSuperMgr.GetAmount<int>(EPerkType.Shadow, 1) / 10);
                gm.Draw_Damage(dmg, true, Color.red);
                shadow_cur.Play_Anim_Skill_Soulatk();
                perk1_ActiveCountCur = 0;
            }
        }
    }


    /// <summary>
    /// Shows the perk 2 panel only while perk 2 is active; turning it off also hides the wing
    /// effect. The gauge and button are redrawn either way.
    /// </summary>
    public void Active_Perk_2()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 2))
        {
            objPerk2.gameObject.SetActive(true);
        }
        else
        {
            objPerk2.gameObject.SetActive(false);
            effBuffWing.SetActive(false);
        }
        RefreshPerk2Buff();
    }

    public void ChargePerk2Buff()
    {
        // Charging is frozen while the buff runs or is already ready. The count is capped at the
        // maximum so the gauge never goes past full.
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 2) && isPerk2Active == false && isPerk2Ready == false)
        {
            perk2_ChargeCountCur += perk2_ChargeAmount;
            if (perk2_ChargeCountCur >= perk2_ChargeCountMax)
            {
                isPerk2Ready = true;
                perk2_ChargeCountCur = perk2_ChargeCountMax;
            }
            RefreshPerk2Buff();
        }
    }

    public void ActivePerk2Buff()
    {
        // Starts the buff only from the ready state. isPerk2Active is set before the
        // recalculations so they include the perk 2 bonus and shorter delay. The timer coroutine
        // is stored so it can stop itself.
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 2) && isPerk2Ready && isPerk2Active == false)
        {

            shadow_cur.Play_Anim_Skill_Buff();
            effBuffWing.SetActive(true);
            isPerk2Active = true;
            CountAttackDamage();
            CountAtkDelay();
            gm.skill_mgr.AddSkillUseCount();
            perk2_TimeCur = PERK2_TIME_ORIGIN;
            CorCurrentPerk2Timer = CorPerk2Timer();
            StartCoroutine(CorCurrentPerk2Timer);
            isPerk2Ready = false;
        }
    }

    public void RefreshPerk2Buff()
    {
        if (isPerk2Active)
        {
            // While the buff is active the gauge shows remaining time, so 10 of 20 seconds is half
            // full; otherwise it shows the charge fraction. The button is lit only when the buff
            // is ready.
            imgPerk2Gauge.fillAmount = (perk2_TimeCur / PERK2_TIME_ORIGIN);
        }
        else
        {
            imgPerk2Gauge.fillAmount = ((float)perk2_ChargeCountCur / (float)perk2_ChargeCountMax);
        }

        if (isPerk2Ready)
        {
            btnPerk2.color = Color.white;
        }
        else
        {
            btnPerk2.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    IEnumerator CorPerk2Timer()
    {
        while (true)
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_shadow_2, true, perk2_TimeCur);
            // Real-time waits keep the buff duration independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.5f);
            perk2_TimeCur -= 0.5f;
            RefreshPerk2Buff();
            // On expiry the buff flag is cleared before recomputing, so damage and delay lose the
            // bonus. Charging then starts again from zero.
            if (perk2_TimeCur <= 0)
            {
                isPerk2Active = false;
                CountAttackDamage();
                CountAtkDelay();
                perk2_ChargeCountCur = 0;
                RefreshPerk2Buff();
                effBuffWing.SetActive(false);
                gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_shadow_2, true, perk2_TimeCur);
                StopCoroutine(CorCurrentPerk2Timer);
            }
        }
    }
   

    public void Active_Perk_3()
    {
        if(perkSuperMgr.IsPerkActive(EPerkType.Shadow, 3))
        {
            objPerk3.SetActive(true);
        }
        else
        {
            objPerk3.SetActive(false);
        }
        // Perk 3 affects both damage and crit chance, so both are recomputed whenever its state is
        // refreshed.
        CountAttackDamage();
        CountCritChance();
    }

    public void Active_Perk_4()
    {
        if(perkSuperMgr.IsPerkActive(EPerkType.Shadow, 4))
        {
            // Retriggering while the buff runs only resets the remaining time to 10 seconds and
            // updates the icon. A new timer starts only when none is running.
            perk4_TimeCur = PERK4_TIME_ORIGIN;

            if (isPerkActive_4 == false)
            {
                CorCurrentPerk4Timer = CorPerk4Timer();
                StartCoroutine(CorCurrentPerk4Timer);
                isPerkActive_4 = true;
                CountAttackDamage();
            }
            else
            {
                gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_shadow_4, true, perk4_TimeCur);
            }
        }
    }

    IEnumerator CorPerk4Timer()
    {
        while (true)
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_shadow_4,true, perk4_TimeCur);
            yield return new WaitForSecondsRealtime(1);
            // Ticks once per real second. Damage is recomputed when the buff starts and when it
            // ends, so the perk 4 bonus applies only while isPerkActive_4 is true.
            perk4_TimeCur--;
            if (perk4_TimeCur <= 0)
            {
                isPerkActive_4 = false;
                CountAttackDamage();
                gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_shadow_4, true, perk4_TimeCur);
                StopCoroutine(CorCurrentPerk4Timer);
            }
        }
    }

    public void Active_Perk_5()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Shadow, 5))
        {
            // Damage is critDmg plus the perk 5 bonus, drawn as a critical hit.
            BigInteger dmg = critDmg;
            dmg += gm.nc.BigIntPercent(critDmg,100, perkSuperMgr.GetAmount<int>(EPerkType.Shadow, 5) / 100);
            
            gm.Draw_Damage(dmg, true, Color.red);
            shadow_cur.Play_Anim_Skill_Deal();
            Debug.Log("연옥의 일격 Dmg: " + dmg);
        }
    }

    public override void Count_Amount_2()
    {
        // These strings are parsed elsewhere in this class: perk 0's in CountAttackDamage for crit
        // damage, perk 2's in CountAtkDelay, and perk 3's in CountCritChance.
        perk[0].amount_2 = (perk[0].lv * 100).ToString();
        perk[2].amount_2 = (perk[2].lv * 10).ToString();
        perk[3].amount_2 = (perk[3].lv * 10).ToString();
    }
}

/// <summary>
/// Drives the visible shadow. It holds the Animator and the attack coroutine, which runs on the
/// Perk_Shadow component because this plain class cannot start coroutines itself.
/// </summary>
public class ShadowMonster
{
    private Animator anim_shadow;
    private Perk_Shadow perk_mgr;
    public IEnumerator Atk_Loop;

    public ShadowMonster(Animator anim, Perk_Shadow perk)
    {
        anim_shadow = anim;
        perk_mgr = perk;
        Atk_Loop = cor_atk_loop();
        // Both the animator object and its parent are enabled so the shadow appears; Kill disables
        // both again.
        anim_shadow.gameObject.SetActive(true);
        anim_shadow.transform.parent.gameObject.SetActive(true);
        perk_mgr.StartCoroutine(Atk_Loop);
    }

    private float attack_delay
    {
        get
        {
            return perk_mgr.atkDelay;
        }
    }

    public void Kill()
    {
        perk_mgr.StopCoroutine(Atk_Loop);
        anim_shadow.gameObject.SetActive(false);
        anim_shadow.transform.parent.gameObject.SetActive(false);
    }

    private int rand_idx;
    private int prev_idx;
    private int cur_idx;

    public void Play_Anim_Atk()
    {
        if (!perk_mgr.isSpecialMotionPlaying)
        {
            // Picks one of three attack motions, different from the previous one. prev_idx starts
            // at 0, so the first attack uses motion 1 or 2. The same index selects the trigger,
            // the sound and the effect, so effAttack needs at least three entries.
            rand_idx = Random.Range(0, 3);
            while (rand_idx == prev_idx)
            {
                rand_idx = Random.Range(0, 3);
            }

            if (rand_idx != prev_idx)
            {
                cur_idx = rand_idx;
            }

            prev_idx = cur_idx;
            anim_shadow.SetTrigger(string.Format("Attack_{0}", cur_idx));
            AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkBasic, string.Format("shadow_{0}", cur_idx));
            // Deactivating and then reactivating re-triggers the effect's enable, even if it was
            // still shown.
            perk_mgr.effAttack[cur_idx].SetActive(false);
            perk_mgr.effAttack[cur_idx].SetActive(true);
        }
    }

    public void Play_Anim_Skill_Soulatk()
    {
        perk_mgr.isSpecialMotionPlaying = true;
        anim_shadow.SetTrigger(string.Format("soulatk"));
        perk_mgr.effSoulAtk.SetActive(false);
        perk_mgr.effSoulAtk.SetActive(true);

        // The spike is placed 2.29 units to the right of the player at a fixed height.
        perk_mgr.effSoulAtkSpike.transform.position = new Vector3(Player.instace.transform.position.x+ 2.29f,-0.82f);
        perk_mgr.effSoulAtkSpike.SetActive(false);
        perk_mgr.effSoulAtkSpike.SetActive(true);
        AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkSkill, string.Format("Dead_{0}", Random.Range(0, 2)));
    }

    public void Play_Anim_Skill_Deal()
    {
        perk_mgr.isSpecialMotionPlaying = true;
        anim_shadow.SetTrigger(string.Format("skill_deal"));
        perk_mgr.effSkillDeal.SetActive(false);
        perk_mgr.effSkillDeal.SetActive(true);
        AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkSkill, "perk_execute");
        perk_mgr.effDealSkill.SetActive(false);
        perk_mgr.effDealSkill.SetActive(true);
    }

    public void Play_Anim_Skill_Buff()
    {
        perk_mgr.isSpecialMotionPlaying = true;
        anim_shadow.SetTrigger(string.Format("skill_buff"));
        perk_mgr.effSkillBuff.SetActive(false);
        perk_mgr.effSkillBuff.SetActive(true);
        AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkSkill, "fire");
       
    }

    public void Play_Anim_Dash()
    {
        perk_mgr.isSpecialMotionPlaying = true;
        anim_shadow.SetTrigger(string.Format("Dash"));
    }

    void Attack()
    {
        if (perk_mgr.perkSuperMgr.IsPerkActive(EPerkType.Shadow, 0))
        {
            // A damage value of zero or less is recomputed before the hit is dealt.
            if (perk_mgr.attack_dmg <= 0)
            {
                perk_mgr.CountAttackDamage();
            }

            // Hits land only while the player is in battle with auto attack on; otherwise the loop
            // keeps waiting without dealing damage. Only critical hits feed the perk 2 charge.
            if (GameManager.instance.player.ps == player_state.battle && GameManager.instance.tgl_auto_atk.isOn)
            {
                if (IsCritAttack())
                {
                    GameManager.instance.Draw_Damage(perk_mgr.critDmg, true, Color.red);
                    perk_mgr.ChargePerk2Buff();
                }
                else
                {
                    GameManager.instance.Draw_Damage(perk_mgr.attack_dmg, false, Color.red);
                }
                Play_Anim_Atk();
            }
        }
    }
   
    bool IsCritAttack()
    {
        // An integer roll from 0 to 99 is compared with <=, so a critChance of 20 succeeds for 21
        // of 100 outcomes.
        float d = Random.Range(0, 100);
        if (d <= perk_mgr.critChance)
            return true;
        return false;
    }

    IEnumerator cor_atk_loop()
    {
        while (true)
        {
            // The wait uses scaled time and reads attack_delay on each iteration. The loop runs
            // until Kill stops it.
            yield return new WaitForSeconds(attack_delay);
            Attack();
        }
    }
}
