/*
 * Turns the perks of the equipped epic sword into running effects. Set splits each perk's effects
 * into time-based ones, fired by a polling coroutine when their period elapses, and event-based
 * ones, registered with GameEventDetector and fired by OnEventOccur. A fired effect goes to
 * PerkBuffHandler if it is a buff or to PerkSkillHandler if it is a skill, and anything else
 * throws. The first Set creates both handlers and starts a buff-ticking loop that runs for the
 * life of the component; later calls replace the previous effect set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PerkEffectTrigger : MonoBehaviour
{
    /// <summary>
    /// Handle of the TimeTriggerLoop coroutine, kept so Set can stop it before rebuilding
    /// timeEffects.
    /// </summary>
    Coroutine TimeCheckLoop;

    public PerkBuffHandler buffHandler;
    PerkSkillHandler skillHandler;

    List<TimePerkEffectBlock> timeEffects = new List<TimePerkEffectBlock>();

    List<EventEPerkEffectBlock> eventEffects = new List<EventEPerkEffectBlock>();

    /// <summary>
    /// Guards the one-time creation of the handlers and of PerkBuffLoop; buffHandler is null until
    /// the first Set.
    /// </summary>
    bool isReady;

    public void Set(List<EpicSwordPerk> swordPerkList)
    {
        if(!isReady)
        {
            buffHandler = new PerkBuffHandler();
            skillHandler = new PerkSkillHandler(this);
            isReady = true;

            StartCoroutine(PerkBuffLoop());
        }

        List<EpicSwordPerkEffect> perkEffects = new List<EpicSwordPerkEffect>();

        // Old registrations are removed using the previous eventEffects before that list is
        // cleared below; otherwise stale ids would stay registered with GameEventDetector.
        if (eventEffects.Count > 0) 
        {
            foreach (EventEPerkEffectBlock effectPerkBlock in eventEffects)
            {
                GameEventType type = effectPerkBlock.EventType;
                GameEventDetector.Instance.Remove(type, effectPerkBlock.Effect.StatId);
            }
        }

        foreach(EpicSwordPerk swordEffect in swordPerkList)
        {
            perkEffects = perkEffects.Concat(ConvertToEffectList(swordEffect)).ToList();
        }

        // Stopped here and restarted below only if the new set has time effects, so no loop polls
        // an empty list.
        if(TimeCheckLoop != null)
        {
            StopCoroutine(TimeCheckLoop);
            TimeCheckLoop = null;
        }

        ClearDrawTimePerk_Delay_OnlyNeed();

        timeEffects.Clear();
        eventEffects.Clear();
        foreach(EpicSwordPerkEffect perkEffect in perkEffects)
        {
            // Any StatId not named in TimeBasePerkFunctionType is treated as an event effect;
            // GetGameEventTypeOfEventPerkEffect throws for a StatId found in neither enum.
            if(IsTimeBasedPerkType(perkEffect.StatId))
            {
                TimePerkEffectBlock timePerkEffectBlock = new TimePerkEffectBlock ()
                {
                    Effect = perkEffect,
                    LapsedTime = 0,
                    Period = GetPeriodOfTimePerkEffect(perkEffect),
                };
                Debug.LogError(timePerkEffectBlock.Effect.StatId + "를 추가합니다 ");
                timeEffects.Add(timePerkEffectBlock);
            }
            else
            {
                EventEPerkEffectBlock eventPerkEffectBlock = new EventEPerkEffectBlock()
                {
                    Effect = perkEffect,
                    EventType = GetGameEventTypeOfEventPerkEffect(perkEffect)
                };

                eventEffects.Add(eventPerkEffectBlock);
            }
        }

        if(timeEffects.Count > 0)
        {
            Debug.LogError(" 버프 코루틴 추가함 !!");
            if(TimeCheckLoop == null)
            {
                TimeCheckLoop = StartCoroutine(TimeTriggerLoop());
            }
        }
        
        if(eventEffects.Count > 0)
        {
            foreach (EventEPerkEffectBlock effectPerkBlock in eventEffects)
            {
                GameEventType type = effectPerkBlock.EventType;
                // StatId is the registration id, so two event effects sharing a StatId and event
                // type occupy one slot in GameEventDetector.
                GameEventDetector.Instance.Add(type, effectPerkBlock.Effect.StatId, OnEventOccur);
            }
        }
    }

    public void OnEventOccur(GameEventType gameEventType)
    {
        // Fires every effect bound to the raised event, in list order.
        foreach (EventEPerkEffectBlock effectPerkBlock in eventEffects)
        {
            if (effectPerkBlock.EventType != gameEventType)
            {
                continue;
            }

            EpicSwordPerkEffect eff = effectPerkBlock.Effect;

            if (buffHandler.IsBuffEffect(eff))
            {
                buffHandler.AddBuff(eff);
            }
            else if(skillHandler.IsSkillEffect(eff))
            {
                skillHandler.Activate(eff);
            }
            else
            {
                throw new Exception(" 이 퍽 효과는 버프계열도 아니고 스킬 계열도 아닌데 뭔가 잘못한거 아니니 ? : " + eff.StatId);
            }
        }
    }

    /// <summary>
    /// 1번 시계
    /// </summary>
    /// <returns></returns>
    IEnumerator PerkBuffLoop()
    {
        // Advances buffs by a fixed 0.1 s per realtime wait, unaffected by Time.timeScale; the
        // tick is skipped while no buff is active.
        float lapsedTime = 0.1f;

        while (true)
        {
            if (buffHandler.IsAnyBuff())
            {
                buffHandler.Tick_TimePass(lapsedTime);
            }


            yield return new WaitForSecondsRealtime(lapsedTime);
        }

    }

    /// <summary>
    /// 2번 시계
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeTriggerLoop()
    {
        float lapsedTime = 0.1f;

        while (true)
        {
            for (int i = 0; i < timeEffects.Count; i++)
            {
                // The icon is drawn before the readiness check, so it shows the time left in the
                // current cycle and reaches 0 or below on the tick that fires.
                Draw_TimePerk_Delay_OnlyNeed(timeEffects[i]);

                if (timeEffects[i].IsReadey())
                {
                    Debug.LogError("퍽 시간효과 준비됨 !!!");
                    
                    EpicSwordPerkEffect eff = timeEffects[i].Effect;
                    if (buffHandler.IsBuffEffect(eff))
                    {
                        Debug.LogError("지금부터 발동 !!!");
                        buffHandler.AddBuff(eff);
                    }
                    else if(skillHandler.IsSkillEffect(eff))
                    {
                        skillHandler.Activate(eff);
                    }
                    else
                    {
                        throw new Exception(" 이 퍽 효과는 버프계열도 아니고 스킬 계열도 아닌데 뭔가 잘못한거 아니니 ? : " + eff.StatId);
                    }
                    // Reset to 0, then incremented below, so the next cycle starts at 0.1. With a
                    // period of 6, the effect fires once LapsedTime reaches 6, about 60 ticks or 6
                    // s of real time.
                    timeEffects[i].LapsedTime = 0;
                }
                timeEffects[i].LapsedTime += lapsedTime;
            }

            yield return new WaitForSecondsRealtime(lapsedTime);
        }
    }

    /// <summary>
    /// Only crit_blade and soulatk_blade have delay icons; other time effects draw nothing here.
    /// </summary>
    public void Draw_TimePerk_Delay_OnlyNeed(TimePerkEffectBlock timePerk)
    {
        //시계방향 딜레이바
        if (timePerk.Effect.StatId == TimeBasePerkFunctionType.crit_blade.ToString())
        {
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoCritBlade, true, (timePerk.Period - timePerk.LapsedTime)) ;
        }
        else if(timePerk.Effect.StatId == TimeBasePerkFunctionType.soulatk_blade.ToString())
        {
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoSoulBlade, true, (timePerk.Period - timePerk.LapsedTime)) ;
        }
    }

    public void ClearDrawTimePerk_Delay_OnlyNeed()
    {
        // Resets both delay icons to 0 so no countdown from the previous set stays on screen.
        GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoCritBlade, true,  0);
        GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoSoulBlade, true, 0);
    }
    
    public EpicSwordPerkEffect GetTimeEffectByStatId(string id)
    {
        for(int i = 0 ; i < timeEffects.Count; i ++)
        {
            if (timeEffects[i].Effect.StatId == id)
            {
                return timeEffects[i].Effect;
            }
        }

        // Returns null when no time effect has that StatId.
        return null;
    }

    List<EpicSwordPerkEffect> ConvertToEffectList(EpicSwordPerk epicSwordPerk)
    {
        List<EpicSwordPerkEffect> EpicSwordPerkEffectList = new List<EpicSwordPerkEffect>();

        SwordPerkInfo curInfo = epicSwordPerk.Info;
        // A type of "0" marks an empty slot, so a perk yields zero, one or two effects. Values go
        // through int.Parse, which throws on non-integer text.
        if (curInfo.stat_1_type != "0")
        {
            EpicSwordPerkEffect epicSwordPerkEffect1 = new EpicSwordPerkEffect()
            {
                Level = epicSwordPerk.Level,
                OperatorType = ParseToCalcType(curInfo.stat_1_opreator),
                StatId = curInfo.stat_1_type,
                Value = int.Parse(curInfo.stat_1_value),
            };

            EpicSwordPerkEffectList.Add(epicSwordPerkEffect1);
        }

        if (curInfo.stat_2_type != "0")
        {
            EpicSwordPerkEffect epicSwordPerkEffect2 = new EpicSwordPerkEffect()
            {
                Level = epicSwordPerk.Level,
                OperatorType = ParseToCalcType(curInfo.stat_2_opreator),
                StatId = curInfo.stat_2_type,
                Value = int.Parse(curInfo.stat_2_value),
            };

            EpicSwordPerkEffectList.Add(epicSwordPerkEffect2);

        }

        return EpicSwordPerkEffectList;
    }

    /// <summary>
    /// Maps operator symbols: "*" to PercentIncrease and "+" to AddCalculation; any other symbol
    /// throws.
    /// </summary>
    CalculationType ParseToCalcType(string caclString)
    {
        if(caclString == "*")
        {
            return CalculationType.PercentIncrease;
        }
        else if(caclString == "+")
        {
            return CalculationType.AddCalculation;
        }
        else
        {
            throw new Exception("NotSupportedCalcTypeException : " + caclString);
        }
    }

    bool IsTimeBasedPerkType(string statTypeId)
    {
        Array TimeBasedPerkTypes = Enum.GetValues(typeof(TimeBasePerkFunctionType));

        foreach (object TimeBasedPerkTypeItem in TimeBasedPerkTypes)
        {
            if (statTypeId == TimeBasedPerkTypeItem.ToString())
            {
                return true;
            }
        }
        return false;
    }

    public float GetPeriodOfTimePerkEffect(EpicSwordPerkEffect effect)
    {
        // Enum.Parse throws ArgumentException before the switch if the StatId is not a
        // TimeBasePerkFunctionType name.
        TimeBasePerkFunctionType timeBasePerkType = (TimeBasePerkFunctionType)Enum.Parse(typeof(TimeBasePerkFunctionType), effect.StatId);
        
        switch (timeBasePerkType)
        {
            case TimeBasePerkFunctionType.crit_blade: return 6; //자동알검 크뎀 
            case TimeBasePerkFunctionType.crit_blade_extra: return 6; //자동알검 20%연이어
            case TimeBasePerkFunctionType.soulatk_blade: return 6; //자동알검 영공템
            case TimeBasePerkFunctionType.soulatk_blade_extra: return 6; //자동알검 20%연이어
            // The period grows with level and value: Level 2 and Value 10 give 200 + 3 × 10 = 230.
            case TimeBasePerkFunctionType.auto_buff_atk: return 200 + (effect.Level + 1) * effect.Value; //초당  
            case TimeBasePerkFunctionType.auto_buff_soul_0: return 200 + (effect.Level + 1) * effect.Value; //초당  
            default: throw new Exception("이 퍽은 시간 기반 퍽이 아닙니다 익셉션 : " + effect.StatId);
        }
    }

    public GameEventType GetGameEventTypeOfEventPerkEffect(EpicSwordPerkEffect effect)
    {
        // Enum.Parse throws ArgumentException for a StatId that is not an
        // EventBasedPerkFunctionType name.
        EventBasedPerkFunctionType eventBasedPerkFunctionType = (EventBasedPerkFunctionType)Enum.Parse(typeof(EventBasedPerkFunctionType), effect.StatId);
        switch (eventBasedPerkFunctionType)
        {
            case EventBasedPerkFunctionType.dash_atkbuff: return GameEventType.OnDashAtkNotExecute; 
            case EventBasedPerkFunctionType.stage_jump_atkbuff: return GameEventType.OnStageJump;
            case EventBasedPerkFunctionType.atkskill_double: return GameEventType.OnAtkSkill;
            default :throw new Exception("이 퍽은 이벤트 기반 퍽이 아닙니다 익셉션 : " + effect.StatId); 
        }
    }
}

public class TimePerkEffectBlock
{
    public float Period;
    public float LapsedTime;

    public EpicSwordPerkEffect Effect;

    /// <summary>
    /// Ready once LapsedTime reaches Period, inclusive, unlike Buff.IsExpired, which needs the time
    /// to pass its duration.
    /// </summary>
    public bool IsReadey()
    {
        if(Period <= LapsedTime)
        {
            return true;
        }
        return false;
    }
}

public class EventEPerkEffectBlock 
{
    public GameEventType EventType;
    public EpicSwordPerkEffect Effect;
}
