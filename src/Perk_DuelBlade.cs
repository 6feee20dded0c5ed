/*
 * Keeps a clamped stack counter for the duel-blade perks and runs a rift blade attack with its own
 * cooldown. Each rift blade cast deals damage, adds one or two stacks and starts a real-time
 * cooldown coroutine. Every write to stack_cur goes through its setter, which updates the stack
 * text, recomputes slashCutMult and atkStatMult, and swaps the sub-sword sprite. Equip_Perk and
 * Off_Perk show or hide the sub-sword, the stack display and the rift blade object, then refresh
 * the instant-stat icons. Perk states and amounts are read from perkSuperMgr on each call rather
 * than cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Perk_DuelBlade : PerkManager
{
    /// <summary>
    /// Backing value for stack_cur; writing it directly skips the clamp, the text update and the
    /// derived multipliers that the setter recomputes.
    /// </summary>
    public int _stack_cur;
    /// <summary>
    /// Base stack cap; the real cap is this plus stackMaxExtra, and CountPerk_4 also uses it as a
    /// sprite tier boundary.
    /// </summary>
    private const int STACK_MAX_ORIGIN = 15;
    private GameManager gm { get { return GameManager.instance; } }

    public int stack_cur
    {
        get
        {
            return _stack_cur;
        }

        // Clamps to 0..STACK_MAX_ORIGIN + stackMaxExtra, e.g. with an extra of 5, writing 23
        // stores 20 and writing -1 stores 0. RefreshStack and CountPerk_4 read the stored value,
        // so they run after the clamp. The animator replays its default state on each write, even
        // when the value is unchanged.
        set
        {
            _stack_cur = Mathf.Clamp(value, 0, STACK_MAX_ORIGIN + stackMaxExtra);
            txtStack.text = string.Format("{0}",stack_cur);
            RefreshStack();
            CountPerk_4();
            objStack.GetComponent<Animator>().Play(0);
        }
    }

    /// <summary>
    /// Extra cap from perk index 1, or 0 when that perk is inactive; it is read on every stack
    /// write, so toggling the perk changes the cap at the next write.
    /// </summary>
    public int stackMaxExtra
    {
        get
        {
            if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade,1))//슬래시 퍼스트
            {
                return perkSuperMgr.GetAmount<int>(EPerkType.DuelBlade, 1);
            }
            return 0;
        }
    }


    /// <summary>
    /// Recomputed by RefreshStack on every stack write, so direct writes are overwritten.
    /// </summary>
    public int slashCutMult;
    /// <summary>
    /// Stack count times the perk index 4 amount, recomputed by CountPerk_4 only while that perk is
    /// active; it keeps its last value when the perk is off.
    /// </summary>
    public int atkStatMult;

    public skill_State riftBladeState;
    private const float RIFT_BLADE_COOL_ORIGIN = 6f;
    /// <summary>
    /// Seconds left before the rift blade is ready; CorRiftBladeCoolTimer counts it down and
    /// divides it by riftBladeCoolMax for the cooldown fill.
    /// </summary>
    public float riftBladeCoolCur;
    public float riftBladeCoolMax;

    public GameObject effRiftBlade;
    public GameObject effSlashCut;
    public GameObject effSlashCutAfter;
    public GameObject objSubSword;

    public GameObject effExtraStack;

    public Animator animSubSword;
    public SpriteRenderer imgSubSword;
    public GameObject effSubSwordChange;
    public GameObject objRiftBlade;
    public Image ImgRiftBladeCool;
    public GameObject objStack;
    public Text txtStack;
    public RuntimeAnimatorController[] subSwords;


    /// <summary>
    /// Handle to the running cooldown coroutine, kept so the coroutine can stop itself once the
    /// cooldown ends.
    /// </summary>
    private IEnumerator CorRiftBladeCoolTimerCur;


    //슬래시 컷(소환수의 다이아 획득량 증가)
    //슬래시 퍼스트(스택제한증가)
    //스택이 증가할때 더블 스택 혹은 스택 +1
    //스킬 쿨타임 감소

    private void Awake()
    {
        // Gives the cooldown maximum a nonzero value before the first cast; ActiveRiftBlade
        // rebuilds it from RIFT_BLADE_COOL_ORIGIN.
        riftBladeCoolMax = 3;
    }

    public override void Equip_Perk()
    {
        // Shows the rift blade only when perk index 0 is active; the icon refreshes that follow
        // read the current perk state.
        StaticSkillSet();
        OnSubSword();
        CountPerk_1();
        CountPerk_3();
        CountPerk_4();
    }

    public override void Off_Perk()
    {
        // Goes through the setter, so the multipliers drop to zero and the stack text and sprite
        // refresh before the objects are hidden.
        stack_cur = 0;
        gm.skill_mgr.Refresh();
        objRiftBlade.SetActive(false);
        OffSubSword();
        CountPerk_1();
        CountPerk_3();
        CountPerk_4();
    }

    public void StaticSkillSet()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))
        {
            objRiftBlade.SetActive(true);
        }
    }

    /// <summary>
    /// Stops the current buff skill and zeroes the cooldowns of both skill managers; the rift blade
    /// cooldown is not touched.
    /// </summary>
    public void ResetSkillCoolTime()
    {
        GameManager.instance.buff_skill_mgr.current_skill.StopSkill();
        GameManager.instance.skill_mgr.cooltime_current = 0.0f;
        GameManager.instance.buff_skill_mgr.cooltime_current = 0.0f;
    }

    void OnSubSword()
    {
        objSubSword.SetActive(true);
        objStack.SetActive(true);
    }

    void OffSubSword()
    {
        objSubSword.SetActive(false);
        objStack.SetActive(false);
    }

    public void RefreshStack()
    {
        // Example: 10 stacks with a perk index 0 amount of 3 gives 30. Perk index 1 takes off
        // (int)(30*0.1)=3 and perk index 3 takes off (int)(30*0.3)=9, leaving 18. Each share is
        // truncated separately before the two are summed.
        slashCutMult = stack_cur * perkSuperMgr.GetAmount<int>(EPerkType.DuelBlade, 0);
        int extraMult = 0;
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 1))
        {
            extraMult += (int)(slashCutMult * 0.1f);
        }
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 3))
        {
            extraMult += (int)(slashCutMult * 0.3f);
        }

        slashCutMult -= extraMult;
    }

    public void ActiveRiftBlade()
    {
        // Does nothing outside battle or while the blade is on cooldown, so calls during the
        // cooldown are ignored.
        if (gm.player.ps == player_state.battle && riftBladeState == skill_State.ready)
        {
            // Damage is the average of skill slots 1 and 4, e.g. 100 and 300 give 200; the sum is
            // taken before dividing.
            gm.Draw_Damage((gm.skill_mgr.skill[1].SkillDmg()
                + gm.skill_mgr.skill[4].SkillDmg()) / 2,
                false, gm.clr_skill);

            AttackMotion.PlayAttackMotion("soulatk");
            gm.Atk_Motion_3();
            // Turning the object off and back on restarts the effect even if it is still playing
            // from the previous cast.
            effRiftBlade.SetActive(false);
            effRiftBlade.SetActive(true);
            gm.PlayAttackEffect();
            gm.skill_mgr.eff_basic.SetActive(false);
            gm.skill_mgr.eff_basic.SetActive(true);

            AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkBasic, "Skill");
            AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkSkill, "riftblade");

            if (gm.om.tglSkillBubble.isOn)
            {
                gm.mm.Pop_Chat_Bubble(gm.LanguageChanger_v2(gm.ep.ld_global_info, 148) + "!!");
            }

            // Adds one or two stacks through the clamped setter, then updates the skill-use
            // counters and the on-screen total.
            CountStackAdd();
            gm.info.total_skill++;
            gm.daily_quest.count[4]++;
            gm.qc.Add_Use_Skill_Count();
            gm.info.info_total_skill.text = string.Format("{0:N0}", gm.info.total_skill);
            // The maximum is rebuilt from the base on each cast, so the reduction never compounds.
            // With a perk index 3 amount of 20 it is 6 - 6*0.2 = 4.8 seconds, which the 0.2-second
            // timer reaches in 24 ticks.
            riftBladeCoolMax = RIFT_BLADE_COOL_ORIGIN;

            if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 3))
            {
                riftBladeCoolMax -= RIFT_BLADE_COOL_ORIGIN * (perkSuperMgr.GetAmount<float>(EPerkType.DuelBlade, 3) / 100f);
            }

            riftBladeCoolCur = riftBladeCoolMax;
            // The handle is stored before starting so CorRiftBladeCoolTimer can pass it to
            // StopCoroutine when it finishes.
            CorRiftBladeCoolTimerCur = CorRiftBladeCoolTimer();
            StartCoroutine(CorRiftBladeCoolTimerCur);
            ImgRiftBladeCool.fillAmount = riftBladeCoolCur / riftBladeCoolMax;
            riftBladeState = skill_State.cool;
        }
    }

    /// <summary>
    /// Waits in real time, so a change of timeScale does not hold the cooldown.
    /// </summary>
    IEnumerator CorRiftBladeCoolTimer()
    {
        int curDoubleChance = 0;
        // Recounts the current attack skill's double chance and reads it right after. A roll of
        // 0..99 at or below that chance zeroes the cooldown, so the first tick at 0.2 seconds
        // already makes the blade ready.
        gm.skill_mgr.current_skill.Count_AtkSkill_Double_Chance();
        curDoubleChance = gm.skill_mgr.current_skill.cur_AtkSkill_Double_Chance;
        Debug.Log(" 듀얼블레이드 쵝화 혹률 : " + curDoubleChance);

        Debug.Log(" 듀얼블레이드 쵝화 혹률 : " + curDoubleChance);

        int curRan = Random.Range(0, 100);
        if(curRan <= curDoubleChance)
        {
            riftBladeCoolCur = 0;
            Debug.Log("한번더  발동 성공");
        }



        Debug.Log(" 듀얼블레이드 쵝화 혹률 : " + curRan + "," + curDoubleChance);

        // Each tick subtracts 0.2 and updates the fill; at zero or below the state becomes ready
        // and the coroutine stops itself.
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.2f);
            riftBladeCoolCur -= 0.2f;
            ImgRiftBladeCool.fillAmount = riftBladeCoolCur / riftBladeCoolMax;
            if (riftBladeCoolCur <= 0)
            {
                riftBladeState = skill_State.ready;
                StopCoroutine(CorRiftBladeCoolTimerCur);
            }
        }
    }

    /// <summary>
    /// With perk index 2 active, an integer roll of 0..99 at or below the perk amount adds two
    /// stacks and replays the extra-stack effect; otherwise one stack is added. The setter clamps
    /// either way, so near the cap a double add can store less than +2.
    /// </summary>
    void CountStackAdd()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 2))//더블블레이드
        {
            float ran = Random.Range(0, 100);
            if (ran <= perkSuperMgr.GetAmount<float>(EPerkType.DuelBlade, 2))
            {
                stack_cur += 2;
                effExtraStack.SetActive(false);
                effExtraStack.SetActive(true);
            }
            else
            {
                stack_cur++;
            }
        }
        else
        {
            stack_cur++;
        }
    }

    /// <summary>
    /// Plays only when perk index 0 is active; the effect and sound restart on every call.
    /// </summary>
    public void PlayAfterSlashCutEffect()//킬시 특효
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))
        {
            effSlashCutAfter.SetActive(false);
            effSlashCutAfter.SetActive(true);
            AudioManager.instance.PlayAudio(AudioManager.instance.audioPerkSkill, "perk_6_slashcut_after");
        }
    }

    /// <summary>
    /// Sets the perk index 1 instant-stat icon to 1 or 0 to match whether that perk is active.
    /// </summary>
    public void CountPerk_1()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 1))
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_1,false, 1);
        }
        else
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_1, false, 0);
        }
    }

    public void CountPerk_3()//스킬 쿨타임 감소
    {
        // Skill slot 2 recounts its cooldown first, so the perk index 3 change takes effect
        // whenever this runs, including on unequip.
        gm.skill_mgr.skill[2].Count_CoolTime();
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 3))
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_3, false, 1);
        }
        else
        {
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_3, false, 0);
        }
    }

    /// <summary>
    /// The stack setter calls this, so it runs on every stack change.
    /// </summary>
    public void CountPerk_4()
    {

        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 4))
        {
            if (stack_cur > 0)
            {
                gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_4, false, 1);
            }
            else
            {
                gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_4,false, 0);
            }

            // Sprite tiers by stack count: 0-4, 5-9, 10-14, 15-19, and 20 or more, e.g. 12 stacks
            // loads perk6_subsword_2. Each call reloads the sprite and replays the change effect,
            // even when the tier is unchanged.
            if (stack_cur < 5)
            {
                animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_0");
                effSubSwordChange.SetActive(false);
                effSubSwordChange.SetActive(true);
            }
            else if (stack_cur < 10)
            {
                animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_1");
                effSubSwordChange.SetActive(false);
                effSubSwordChange.SetActive(true);
            }
            else if (stack_cur < STACK_MAX_ORIGIN)
            {
                animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_2");
                effSubSwordChange.SetActive(false);
                effSubSwordChange.SetActive(true);
            }
            else if (stack_cur < 20)
            {
                animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_3");
                effSubSwordChange.SetActive(false);
                effSubSwordChange.SetActive(true);
            }
            else
            {
                animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_4");
                effSubSwordChange.SetActive(false);
                effSubSwordChange.SetActive(true);
            }

            // Example: 7 stacks with an amount of 4 gives 28. Critical damage and soul attack are
            // recounted only once gm.first_count is set.
            atkStatMult = stack_cur * perkSuperMgr.GetAmount<int>(EPerkType.DuelBlade, 4);
            if(gm.first_count)
            {
                gm.Count_Critical_Damage_Atk();
                gm.Count_SoulAtk();
            }
        }
        else
        {
            // With perk index 4 inactive the icon is cleared and the base sprite restored;
            // atkStatMult is left as it was.
            gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_duel_4, false, 0);
            animSubSword.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sword/perk6_subsword_0");
            effSubSwordChange.SetActive(false);
            effSubSwordChange.SetActive(true);
            if (gm.first_count)
            {
                gm.Count_Critical_Damage_Atk();
                gm.Count_SoulAtk();
            }
        }
    }

    /// <summary>
    /// With perk index 5 active, stacks at or above that perk's level are set down to the level,
    /// e.g. level 8 and 12 stacks give 8. With it inactive the stacks reset to 0. Both writes go
    /// through the setter.
    /// </summary>
    public void CountPerk5()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 5))//슬래시 마스터(n스택제한)
        {
            int perkLvValue = perk[5].lv;
            if (stack_cur >= perkLvValue)
            {
                stack_cur = perk[5].lv;
            }
        }
        else
        {
            stack_cur = 0;
        }
    }

    /// <summary>
    /// Restarts the slash-cut effect only when perk index 0 is active.
    /// </summary>
    public void PlaySlashCutEffect()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))//슬래시 컷
        {
            effSlashCut.SetActive(false);
            effSlashCut.SetActive(true);
        }
    }
}
