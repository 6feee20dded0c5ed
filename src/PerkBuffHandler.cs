/*
 * Holds the timed stat buffs granted by epic sword perks and feeds them into the stat system.
 * AddBuff builds a Buff from a perk effect, or restarts the timer of an active buff of the same
 * type, and marks the handler unsynced. Tick_TimePass advances every timer, redraws its HUD icon,
 * drops expired buffs and runs Sync when the set changed; Clear ends all buffs at once. Each
 * change names the affected stat to perkHandler through Add_NotYetCalcStats. Sync then tells
 * StatValidater that the perk-buff origin changed and asks perkHandler to apply the pending stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PerkBuffHandler
{
    /// <summary>
    /// Set to false after a buff is added or removed; Tick_TimePass calls Sync only then, so steady
    /// ticks cost no recalculation.
    /// </summary>
    bool isSync = false;
    /// <summary>
    /// Member names must match perk StatId strings exactly, because CreateBuff and IsBuffEffect
    /// look them up by name.
    /// </summary>
    public enum BuffStatIdType
    {
        auto_buff_atk,
        auto_buff_soul_0,

        dash_atkbuff,
        stage_jump_atkbuff,
    }
    public class Buff
    {
        public BuffStatIdType buffType;
        public float Duration;
        public float CurActiveTime;
        public StatFactor buffStatFactor;


        /// <summary>
        /// The comparison is strict: a buff with Duration 3 is still active at exactly 3 and
        /// expires on the first tick that pushes CurActiveTime past it.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                if ( Duration < CurActiveTime)
                {
                    return true;
                }

                return false;
            }
        }
    }

    List<Buff> ActiveBuffList = new List<Buff>();

    public bool IsAnyBuff()
    {
        bool IsAnyBuff = false;

        if(ActiveBuffList.Count > 0)
        {
            IsAnyBuff = true;
        }

        return IsAnyBuff;
    }

    public void AddBuff(EpicSwordPerkEffect effect)
    {
        Buff newBuff = CreateBuff(effect);

        // There is at most one buff per type. A repeat trigger restarts the existing buff's timer
        // and takes the new duration but keeps its original StatFactor. CreateBuff has already
        // run, so its stat marking and effect-object activation also happen on a refresh.
        if (isAlreadyOnBuff(newBuff.buffType))
        {
            GetCurActiveBuff(newBuff.buffType).CurActiveTime = 0;
            GetCurActiveBuff(newBuff.buffType).Duration = newBuff.Duration;
        }
        else
        {
            ActiveBuffList.Add(newBuff);
        }

        isSync = false;
    }

    Buff GetCurActiveBuff(BuffStatIdType buffTypeInput)
    {
        foreach (Buff buff in ActiveBuffList)
        {
            if(buff.buffType == buffTypeInput)
            {
                return buff;
            }
        }
        // Callers check isAlreadyOnBuff before calling this.
        throw new Exception(" 그런 발동 중 버프는 없ㄷ ㅏ . " + buffTypeInput.ToString());
    }

    bool isAlreadyOnBuff(BuffStatIdType buffTypeInput)
    {
        foreach (Buff buff in ActiveBuffList)
        {
            if (buff.buffType == buffTypeInput)
            {
                return true;
            }
        }

        return false;
    }

    Buff CreateBuff(EpicSwordPerkEffect eff)
    {
        // Enum.Parse throws ArgumentException for a StatId that is not a member name, so the
        // default branch is reached only for enum members that have no case here.
        BuffStatIdType buffType = (BuffStatIdType)Enum.Parse(typeof(BuffStatIdType), eff.StatId);
        switch (buffType)
        {
            // The auto buffs use a fixed operation of "100" with PercentIncrease, last 10 s and
            // switch on their screen effect object, which Draw hides when the time runs out.
            case BuffStatIdType.auto_buff_atk:
                {
                    NumericOperation numericOperationFactor_0 = new NumericOperation().Set("100", CalculationType.AddCalculation);
                    StatFactor buffStat_1 = new StatFactor(StatType.Field_Atk, OriginSystemType.EpicSword_EquipSwordPerkBuff, CalculationType.PercentIncrease, new NumericOperation[] {  numericOperationFactor_0 });
                    Buff buff = new Buff() { buffType = buffType, buffStatFactor = buffStat_1, Duration = 10, CurActiveTime = 0 };

                    EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(StatType.Field_Atk);
                    EpicSwordPerkEffectManager.instance.effAutoBuffAtk.SetActive(true);

                    return buff;
                }
            case BuffStatIdType.auto_buff_soul_0:
                {
                    NumericOperation numericOperationFactor_0 = new NumericOperation().Set("100", CalculationType.AddCalculation);
                    StatFactor buffStat_1 = new StatFactor(StatType.Field_Soul_Gain, OriginSystemType.EpicSword_EquipSwordPerkBuff, CalculationType.PercentIncrease, new NumericOperation[] { numericOperationFactor_0 });

                    Buff buff = new Buff() { buffType = buffType, buffStatFactor = buffStat_1, Duration = 10, CurActiveTime = 0 };

                    EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(StatType.Field_Soul_Gain);
                    EpicSwordPerkEffectManager.instance.effAutoBuffSoul.SetActive(true);

                    return buff;
                }

            // Event buffs scale with the perk: an add step of Value and a multiply step of
            // Level+1, lasting 3 s with no effect object. For Value 5 at Level 2, the operations
            // are "5" add and "3" multiply.
            case BuffStatIdType.dash_atkbuff:
                {
                    NumericOperation[] numericOperationFactors = new NumericOperation[] {
                        new NumericOperation().Set(eff.Value.ToString(), CalculationType.AddCalculation),
                        new NumericOperation().Set((eff.Level+1).ToString(), CalculationType.MulitplyCalculation),
                    };
                    StatFactor buffStat = new StatFactor(StatType.Field_Atk, OriginSystemType.EpicSword_EquipSwordPerkBuff, CalculationType.PercentIncrease, numericOperationFactors);
                    Buff buff = new Buff() { buffType = buffType, buffStatFactor = buffStat, Duration = 3, CurActiveTime = 0 };
                   

                    EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(StatType.Field_Atk);

                    return buff;
                }
            case BuffStatIdType.stage_jump_atkbuff:
                {
                    NumericOperation[] numericOperationFactors = new NumericOperation[] {
                        new NumericOperation().Set(eff.Value.ToString(), CalculationType.AddCalculation),
                        new NumericOperation().Set((eff.Level+1).ToString(), CalculationType.MulitplyCalculation)
                    };
                    StatFactor buffStat = new StatFactor(StatType.Field_Atk, OriginSystemType.EpicSword_EquipSwordPerkBuff, CalculationType.PercentIncrease, numericOperationFactors);
                    Buff buff = new Buff() { buffType = buffType, buffStatFactor = buffStat, Duration = 3, CurActiveTime = 0 };


                    EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(StatType.Field_Atk);
                    
                    return buff;
                }
            default:
                {
                    throw new Exception("해당 버프는 아직 처리되지 않았거나 오타에 유의하세요 만약 이 다음이 빈칸으로 나온다면 널참조 일수 있음 : " + eff.StatId);
                }
        }
    }

    public void Clear()
    {
        // Drops every buff, hides its effect objects and resyncs the stat system.
        foreach (Buff buff in ActiveBuffList)
        {
            EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(buff.buffStatFactor.GetStatType());
            // Draw reads the remaining time, so forcing it to zero sends 0 to each HUD icon.
            buff.CurActiveTime = buff.Duration;
            Draw(buff);
        }
        ActiveBuffList.Clear();
        // Sync runs even when no buff was active.
        Sync();
    }
    /// <summary>
    /// Runs in this order: the validator learns that the perk-buff origin changed, then perkHandler
    /// applies the stats marked as pending.
    /// </summary>
    void Sync()
    {
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerkBuff);
        EpicSwordManager.instance.perkHandler.RefreshNotYetAppliedStat();
        isSync = true;
    }

    public List<StatFactor> ExportStatFactors()
    {
        List<StatFactor> statFactors = new List<StatFactor>();

        foreach (Buff buff in ActiveBuffList)
        {
            statFactors.Add(buff.buffStatFactor);
        }

        return statFactors;
    }

    /// <summary>
    /// <para/> 매개변수로 받은 시간만큼 시간을 흘립니다..
    /// </summary>
    public void Tick_TimePass(float time)
    {
        // Expired buffs are collected and removed after the loop, because removing from
        // ActiveBuffList inside its own foreach would throw InvalidOperationException.
        List<Buff> toRemove = new List<Buff>();
        foreach(Buff buff in ActiveBuffList) 
        {
            buff.CurActiveTime += time;

            Draw(buff);
            if(buff.IsExpired)
            {
                // Marks the stat before removal so the following Sync recalculates it without this
                // buff.
                EpicSwordManager.instance.perkHandler.Add_NotYetCalcStats(buff.buffStatFactor.GetStatType());
                toRemove.Add(buff);
            }
        }

        foreach(Buff removingBuffRow in toRemove)
        {
            Draw(removingBuffRow);
            ActiveBuffList.Remove(removingBuffRow);
            isSync = false;
        }

        // This also covers buffs added since the last tick, because AddBuff only clears isSync.
        if(!isSync)
        {
            Sync();
        }
    }

    void Draw(Buff buff)
    {
        switch(buff.buffType)
        {
            case BuffStatIdType.auto_buff_atk:
                // Remaining time can go negative after expiry; the icon receives the value as is.
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoBuffAtk, true, (buff.Duration - buff.CurActiveTime));
                if((buff.Duration - buff.CurActiveTime) <= 0)
                {
                    EpicSwordPerkEffectManager.instance.effAutoBuffAtk.SetActive(false);
                }
                break;
            case BuffStatIdType.auto_buff_soul_0:
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_AutoBuffSoul, true, (buff.Duration - buff.CurActiveTime));
                if ((buff.Duration - buff.CurActiveTime) <= 0)
                {
                    EpicSwordPerkEffectManager.instance.effAutoBuffSoul.SetActive(false);
                }
                break;
            // The event buffs only update their icon; they have no effect object to hide.
            case BuffStatIdType.dash_atkbuff:
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_Dash_AtkBuff, true, (buff.Duration - buff.CurActiveTime));
                break;
            case BuffStatIdType.stage_jump_atkbuff :
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.epicSword_StageJump_AtkBuff, true, (buff.Duration - buff.CurActiveTime));
                break;
        }
    }

    /// <summary>
    /// Case-sensitive name check against BuffStatIdType, used to route an effect to this handler
    /// before CreateBuff parses it.
    /// </summary>
    public bool IsBuffEffect(EpicSwordPerkEffect eff)
    {
        return Enum.IsDefined(typeof(BuffStatIdType), eff.StatId);
    }
}
