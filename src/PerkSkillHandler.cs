/*
 * Runs the skill-type perk effects of the epic sword. Each effect's StatId selects a case that
 * either computes a damage multiple or repeats the current skill, then schedules the work through
 * the DoAfterDelay coroutine on GameManager. The extra variants size each hit from the base
 * effect's value and level, read from the PerkEffectTrigger passed to the constructor.
 */
using System.Collections;
using UnityEngine;
using System;

public class PerkSkillHandler
{
    #region Kind Of Skill Type 
    /// <summary>
    /// Member names must match EpicSwordPerkEffect.StatId exactly, because IsSkillEffect and
    /// Activate both compare against them.
    /// </summary>
    public enum SkillStatIdType
    {
        crit_blade,
        soulatk_blade,
        soulatk_blade_extra, // 꽁다리 발동 
        crit_blade_extra, // 꽁다리 발동 
        atkskill_double
    }
    #endregion

    private GameManager gm;
    private PerkEffectTrigger effectTrigger; // 기능 트리거러 , 발동시간 
    public PerkSkillHandler(PerkEffectTrigger trigger) // 생성자 
    {
        gm = GameManager.instance;
        effectTrigger = trigger;
    }

    // 실제 사용해야할 스킬을 사용한다. 
    public void Activate(EpicSwordPerkEffect effect)
    {
        // 플레이어 상태가 호출된 상태이면 , 응답하지 않는다. 
        if (Player.instace.ps == player_state.stop) { return; }
        
        // Reached only when the player is not in the stop state. Enum.Parse throws for a StatId
        // that is not a member, which is the same condition IsSkillEffect tests.
        switch ((SkillStatIdType)Enum.Parse(typeof(SkillStatIdType), effect.StatId))
        {
            #region CaseByCase 
            case SkillStatIdType.crit_blade:
                {
                    int delay = 0;
                    // Strength scales with value and level: Value 2 at Level 1 gives 2 * 2 = 4, so
                    // one hit of four times player_crit_dmg.
                    int repeat = effect.Value * (effect.Level + 1);

                    // 데미지는 증폭된 보스 처치 치명타 공격력을 기준으로 계산
                    Keiwando.BigInteger.BigInteger damage = gm.player_crit_dmg * repeat;
                    
                    // Started on GameManager because this class is not a MonoBehaviour; a zero
                    // delay with one repeat gives a single hit.
                    gm.StartCoroutine(DoAfterDelay(delay, () =>
                        ActionCritBlade(damage), 1, 0.001f));
                    break;
                }
            case SkillStatIdType.soulatk_blade:
                {
                    int delay = 0;
                    int repeat = effect.Value * (effect.Level + 1);

                    // 데미지는 증폭된 원혼의 일격 데미지를 기준으로 계산
                    Keiwando.BigInteger.BigInteger damage = gm.soulatk_dmg * repeat;

                    gm.StartCoroutine(DoAfterDelay(delay, () =>
                        ActionSoulBlade(damage), 1, 0.001f));
                    break;
                }
            case SkillStatIdType.soulatk_blade_extra:
                {
                    // Damage per hit comes from the base soulatk_blade effect, while this effect's
                    // own value and level set the number of hits. The hits come 0.1 seconds apart
                    // after a first 0.1-second wait.
                    var extraTime = effectTrigger.GetTimeEffectByStatId(SkillStatIdType.soulatk_blade.ToString());

                    // 데미지는 증폭된 원혼의 일격 데미지를 기준으로 계산
                    int damageRepeatTime = extraTime.Value * (extraTime.Level + 1);
                    float delay = 0.1f;
                    Keiwando.BigInteger.BigInteger damage = gm.soulatk_dmg * damageRepeatTime;

                    int repeat = effect.Value * (effect.Level + 1);
                    float repeatDelay = 0.1f;


                    gm.StartCoroutine(DoAfterDelay(delay, () =>
                        this.ActionSoulBlade(damage), repeat, repeatDelay));
                    break;
                }
            case SkillStatIdType.crit_blade_extra:
                {
                    // Follows the same pattern as the soul variant, but uses the crit_blade effect
                    // and player_crit_dmg.
                    var extraTime = effectTrigger.GetTimeEffectByStatId(SkillStatIdType.crit_blade.ToString());

                    // 데미지는 증폭된 보스 처치 치명타 공격력을 기준으로 계산
                    int damageRepeatTime = extraTime.Value * (extraTime.Level + 1);
                    float delay = 0.1f;
                    Keiwando.BigInteger.BigInteger damage = gm.player_crit_dmg * damageRepeatTime;

                    int repeat = effect.Value * (effect.Level + 1);
                    float repeatDelay = 0.1f;


                    gm.StartCoroutine(DoAfterDelay(delay, () =>
                        this.ActionCritBlade(damage),repeat, repeatDelay));
                    break;
                }
            // Repeats whatever skill_mgr.current_skill holds at the moment the coroutine runs.
            case SkillStatIdType.atkskill_double:
                {
                    int delay = 0;

                    // 현재 스킬을 한번 더 사용한다
                    gm.StartCoroutine(DoAfterDelay(delay, () =>
                        gm.skill_mgr.current_skill.Do_Skill(), 1, 0f));
                    break;
                }
            default:
                break;
            #endregion
        }
    }

    // 지연시간 이후 , 지정된 횟수만큼 반복 실행한다 .
    public IEnumerator DoAfterDelay(float delayTime, Action action, int repeatCount = 1, float repeatDelay = 0f)
    {
        // Waits once, then invokes the action repeatCount times, waiting repeatDelay after each
        // call including the last. A repeatCount of 0 or less invokes nothing.
        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < repeatCount; i++)
        {
            action.Invoke();
            yield return new WaitForSeconds(repeatDelay);
        }
    }

    // 스킬형 퍽 효과인지 확인한다 .
    public bool IsSkillEffect(EpicSwordPerkEffect eff)
    {
        // Case-sensitive name test against SkillStatIdType.
        return Enum.IsDefined(typeof(SkillStatIdType), eff.StatId);
    }

    // 치명타 참격에 따른 특수 로직 , 이펙트 를 연동시킨다 .
    public void ActionCritBlade(Keiwando.BigInteger.BigInteger damage)
    {
        // Both actions draw the damage in the epic sword colour and then trigger their own visual
        // effect.
        gm.Draw_Damage(damage, true, gm.clr_epicSword);
        EpicSwordPerkEffectManager.instance.ActiveCritBlade();
    }

    // 원혼의 일격에 따른 특수 로직 , 이펙트를 연동시킨다 .
    public void ActionSoulBlade(Keiwando.BigInteger.BigInteger damage)
    {
        gm.Draw_Damage(damage, true, gm.clr_epicSword);
        EpicSwordPerkEffectManager.instance.ActiveSoulBlade();
    }
}
