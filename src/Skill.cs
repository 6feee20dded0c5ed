/*
 * Base class for a skill. Awake binds each skill to the buff or deal SkillManager according to st.
 * Subclasses override Do_Skill and the timing hooks, and they call Do_CoolTimer when a skill ends.
 * Default_Behaviour and Default_Behaviour_After trigger perk effects around a skill use.
 * Count_Extra_Skill_Dmg adds Execute and SoulCrit perk bonuses to skill damage.
 */
using UnityEngine;
using Keiwando.BigInteger;

public class Skill : MonoBehaviour
{
    public bool is_skill_on;

    //근접 스킬인지 버프 스킬인지 구분.
    public skill_type st;

    public int num;

    public float runtime;
    public float runtime_origin;
    public float cooltime_origin;
    public float cooltime;

    public string skill_icon_path;
    public string skill_name;
    public string skill_sound_path;
    public string skill_info;

    public GameObject obj_effect;

    public GameManager gm;
    public SkillManager skill_mgr;

    private void Awake()
    {
        gm = GameManager.instance;
        // Any other skill_type leaves skill_mgr null, and Do_CoolTimer would then fail.
        switch (st)
        {
            case skill_type.buff:
                skill_mgr = gm.buff_skill_mgr;
                break;
            case skill_type.deal:
                skill_mgr = gm.skill_mgr;
                break;

        }
        // Starts with the full cooldown value; subclasses load cooltime_origin into their
        // manager's cooltime_current instead.
        cooltime = cooltime_origin;
    }

    public virtual BigInteger SkillDmg()
    {
        return new BigInteger("0");
    }

    //현재 스킬에 맞는 행동을 정의
    public virtual void Do_Skill()
    {
    }
    public virtual void Enable_Behaviour(){

    }
    public virtual void Disable_Behaviour(){

    }
    /// <summary>
    /// The immortal sub-perk check runs for every skill type; the rage and shadow perk calls run
    /// only for deal skills.
    /// </summary>
    public void Default_Behaviour(){
        gm.perkSuperMgr.perk_rage.Check_Act_Sub_Perk_Imomotal();

        switch (st){
            case skill_type.buff:
                break;
            case skill_type.deal:
                gm.perkSuperMgr.perk_rage.Check_Rage_Perk_Call();
                gm.perkSuperMgr.perk_shadow.Active_Perk_4();
                break;
        }
    }

    public void Default_Behaviour_After(){
        gm.perkSuperMgr.perk_execute.Active_Execute_With_Time_Limit();
        gm.perkSuperMgr.perk_shadow.Active_Perk_5();
    }

    /// <summary>
    /// Returns only the bonus damage, starting from zero, not dmg plus the bonus; the caller must
    /// add it. Each bonus is read from gm.nc.percent_answer right after Percent_Counter, so the
    /// order of those calls matters.
    /// </summary>
    public BigInteger Count_Extra_Skill_Dmg(BigInteger dmg){
        BigInteger cur_atk = new BigInteger("0");

        if (gm.perkSuperMgr.IsPerkActive(EPerkType.Execute, 3) && gm.perkSuperMgr.perk_execute.is_execute_avtive){
            // GetAmount is divided by 10 as an int, so any remainder is dropped.
            gm.nc.Percent_Counter(dmg, 10, gm.perkSuperMgr.GetAmount<int>(EPerkType.Execute, 3) / 10);
            cur_atk += gm.nc.percent_answer;
        }

        if (gm.perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 3) && gm.perkSuperMgr.perk_soulcrit.Is_explosion_charged){
            gm.nc.Percent_Counter(dmg, 100, gm.perkSuperMgr.perk_soulcrit.explosion_num * gm.perkSuperMgr.perk_soulcrit.explosion_amount / 100);
            // The charged explosion count is used up here, so the SoulCrit bonus applies to one
            // skill hit only.
            gm.perkSuperMgr.perk_soulcrit.explosion_num = 0;
            cur_atk += gm.nc.percent_answer;
            gm.perkSuperMgr.perk_soulcrit.anim_perk_3_skillCharge.SetTrigger("atk");
            gm.perkSuperMgr.perk_soulcrit.img_blade.sortingOrder = 8;
            gm.perkSuperMgr.perk_soulcrit.img_blade.transform.localScale = new Vector3(8, 8);
            // Deactivating before activating restarts the slash effect even when it is still
            // active.
            gm.perkSuperMgr.perk_soulcrit.eff_blade_slash.SetActive(false);
            gm.perkSuperMgr.perk_soulcrit.eff_blade_slash.SetActive(true);
        }
        return cur_atk;
    }

    /// <summary>
    /// Puts the manager into the cool state, resets its cooldown and starts its timer. For deal
    /// skills it may then set the remaining cooldown to zero, right after CoolTimer has started.
    /// </summary>
    public void Do_CoolTimer()
    {
        if (obj_effect != null)
            obj_effect.SetActive(false);
        skill_mgr.ss = skill_State.cool;
        skill_mgr.cooltime_current = cooltime_origin;
        skill_mgr.img_gauge.gameObject.SetActive(true);
        skill_mgr.CoolTimer();

        //Atk Skill 때만 사용하는 쿨타임 녹이는 코드.
        if (skill_mgr.current_skill.st == skill_type.deal)
        {
            int random = Random.Range(0, 100);
            Count_AtkSkill_Double_Chance();
            // random is 0–99, so a chance of 30 succeeds on values 0–29, which is 30% of the time.
            if (cur_AtkSkill_Double_Chance > random)
            {
                Debug.Log("!!!! 쿨타임 0 으로 만듬 !! "); 
                skill_mgr.cooltime_current = 0f;
            }
        }
    }

    public void Count_AtkSkill_Double_Chance()
    {
        // Recomputed from zero each time: the rage sub-perk chance, plus 30 when helper 1 is
        // active at grade 5 or above, then passed through the stat validator.
        cur_AtkSkill_Double_Chance = 0;
        if (gm.perkSuperMgr.perk_rage.Is_Activated_Sub_Perk_EgoSwordTrick())
        {
            cur_AtkSkill_Double_Chance += gm.perkSuperMgr.perk_rage.GetCurEgoSwordTrickChance();
        }
        if(gm.melee_helper_mgr.current_helper_num == 1 && gm.melee_helper_mgr.helper[1].grade >= 5)
        {
            cur_AtkSkill_Double_Chance += 30;
        }
        cur_AtkSkill_Double_Chance = StatValidater.Instance.GetValidatedResult(StatType.Field_AtkSkill_Double, cur_AtkSkill_Double_Chance);
    }

    public int cur_AtkSkill_Double_Chance = 0;

    //스킬을 강제로 끌 때 필요. DefendWave 버프스킬이 스킬끝날 때 부를 함수
    public virtual void StopSkill()
    {

    }

    public virtual void Count_CoolTime()
    {

    }
    public virtual void Count_Run_Time()
    {

    }

}
