/*
 * Keeps a fighter's battle stats in two layers: base values set by the constructor, and final
 * values that the getters return. RefreshStatsCalculation rebuilds every final value by copying
 * its base value. Each getter except HpCur runs that refresh first whenever IsCurOutdated is set.
 * Equip, AddBuffAndNuff and RemoveBuffAndNuff store their input and raise that flag, and
 * ElapseTime10millisecondForBuffAndNuff counts buff durations down and drops expired ones through
 * RemoveBuffAndNuff. Current HP sits outside the refresh, so damage written through HpCur survives
 * any recalculation.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using Keiwando.BigInteger;

public class InstantBattleStat
{

    //기본 스탯
    BigInteger OriginAttackPower;
    BigInteger OriginHpMax;
    /// <summary>
    /// OriginHpCur is stored, but the constructor sets hpCur from hpMax, so a new fighter starts at
    /// full health whatever hpCurinput was.
    /// </summary>
    BigInteger OriginHpCur;
    float OriginEvasionChance;
    float OriginDefencePercent;
    float OriginAttackDelay;
    float OriginCriticalChance;
    int OriginCriticalMult;
    float OriginSoulAtkCharge;
    int OriginSoulAtkMult;
    float OriginSoulAtkCritChance;
    int OriginSoulAtkCritMult;


    //최종 스탯.
    [SerializeField]
    BigInteger attackPower;
    [SerializeField]
    BigInteger hpMax;
    [SerializeField]
    BigInteger hpCur;
    [SerializeField]
    float evasionPercent;
    [SerializeField]
    float defencePercent;
    [SerializeField]
    float attackDelay;
    [SerializeField]
    float criticalChance;
    [SerializeField]
    int criticalMult;
    [SerializeField]
    float soulAtkCharge;
    [SerializeField]
    int soulAtkMult;
    [SerializeField]
    float soulAtkCritChance;
    /// <summary>
    /// The base value OriginSoulAtkCritMult is an int but this final field is a float; the refresh
    /// widens it, e.g. 3 becomes 3.0f.
    /// </summary>
    [SerializeField]
    float soulAtkCritMult;

    /// <summary>
    /// Read by the SoulAtkGauge property; RefreshStatsCalculation never resets it, so it keeps
    /// whatever callers write here.
    /// </summary>
    public float soulAtkGauge;
	
    //버프 디버프 리스트.
    List<BuffAndNuff> buffAndNuffList = new List<BuffAndNuff>();


    Equipment[] equippedItems;

    /// <summary>
    /// Dirty flag raised by Equip and the buff methods; while it is true every stat getter re-runs
    /// RefreshStatsCalculation before returning. Only RefreshStats sets it back to false.
    /// </summary>
    bool IsCurOutdated = false;
    /// <summary>
    /// Order matters: the base fields must be filled before RefreshStatsCalculation copies them,
    /// and hpCur can only take hpMax after that copy has produced it.
    /// </summary>
    public InstantBattleStat(BigInteger attackPowerinput, BigInteger hpMaxinput , BigInteger hpCurinput, float evasionPercentinput, float defencePercent, float attackDelayinput, float criticalChanceinput, int cirticalMultinput, float soulAtkChargeinput , int soulAtkMultinput , float soulAtkCritChanceinput, int soulAtkCritMultinput)
    {
        OriginAttackPower = attackPowerinput;
        OriginHpMax = hpMaxinput;
        OriginHpCur = hpCurinput;
        OriginEvasionChance = evasionPercentinput;
        OriginDefencePercent = defencePercent;
        OriginAttackDelay = attackDelayinput;
        OriginCriticalChance = criticalChanceinput;
        OriginCriticalMult = cirticalMultinput;
        OriginSoulAtkCharge = soulAtkChargeinput;
        OriginSoulAtkMult = soulAtkMultinput;
        OriginSoulAtkCritChance = soulAtkCritChanceinput;
        OriginSoulAtkCritMult = soulAtkCritMultinput;

        RefreshStatsCalculation();

        hpCur = hpMax;
    }

    public BigInteger AttackPower
    {
        get
        {
            if(IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return attackPower;

        }

        
    }

    public BigInteger HpMax
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return hpMax;
        }

    }

    /// <summary>
    /// Plain read and write with no dirty check. The refresh never touches hpCur, so damage
    /// persists, and nothing here keeps the value between zero and HpMax.
    /// </summary>
    public BigInteger HpCur
    {
        get
        {
            return hpCur;
        }

        set
        {
            hpCur = value;
        }
    }

    public float EvasionChance
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return evasionPercent;
        }

    }

    public float DefencePercent
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return defencePercent;
        }

    }

    public float AttackDelay
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return attackDelay;
        }

    }

    public float CriticalChance
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return criticalChance;
        }

    }

    public int CriticalMult
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return criticalMult;
        }

    }

    public float SoulAtkCharge
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return soulAtkCharge;
        }

    }

    public int SoulAtkMult
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return soulAtkMult;
        }

    }

    public float SoulAtkCritChance
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return soulAtkCritChance;
        }

    }

    public float SoulAtkCritMult
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return soulAtkCritMult;
        }

    }

    public float SoulAtkGauge
    {
        get
        {
            if (IsCurOutdated)
            {
                RefreshStatsCalculation();
            }
            return soulAtkGauge;
        }

    }

    /// <summary>
    /// Rebuilds the final stats from the base values each time, so repeated calls give the same
    /// result instead of stacking: base attack 100 yields attackPower 100 however often it runs.
    /// </summary>
    void RefreshStatsCalculation() {

        attackPower = OriginAttackPower;
        hpMax = OriginHpMax;
    
        evasionPercent = OriginEvasionChance;
        defencePercent = OriginDefencePercent;
        attackDelay = OriginAttackDelay;
        criticalChance = OriginCriticalChance;
        criticalMult = OriginCriticalMult;
        soulAtkCharge = OriginSoulAtkCharge;
        soulAtkMult = OriginSoulAtkMult;
        soulAtkCritChance = OriginSoulAtkCritChance;
        soulAtkCritMult = OriginSoulAtkCritMult;
    }

    /// <summary>
    /// Keeps the caller's array by reference and marks stats stale; a null array is stored as it
    /// is.
    /// </summary>
    public void Equip(Equipment[] equipments)
    {
        equippedItems = equipments;
        IsCurOutdated = true; // is dirty.
    }

    public void AddBuffAndNuff(BuffAndNuff bnf)
    {
        buffAndNuffList.Add(bnf);
        IsCurOutdated = true; // is dirty.
    }
    /// <summary>
    /// Removes one matching entry (the first, if the same buff was added twice) and marks stats
    /// stale even when nothing was found.
    /// </summary>
    public void RemoveBuffAndNuff(BuffAndNuff bnf)
    {
        if(buffAndNuffList.Contains(bnf))
        {
            buffAndNuffList.Remove(bnf);
        }
        
        IsCurOutdated = true; // is dirty.
    }

    /// <summary>
    /// Each call takes 0.01 off every buff's duration: 0.015 becomes 0.005 after one call and
    /// -0.005 after the next, when the buff is collected. Expired buffs are gathered first and
    /// removed in a second loop, because removing inside the indexed loop would shift later entries
    /// down and skip one.
    /// </summary>
    public void ElapseTime10millisecondForBuffAndNuff()
    {
        List<BuffAndNuff> removeTargetList = new List<BuffAndNuff>();
        for (int i = 0; i < buffAndNuffList.Count; i++)
        {
            buffAndNuffList[i].DurationTime -= 0.01f;
            if(buffAndNuffList[i].DurationTime <= 0)
            {
                removeTargetList.Add(buffAndNuffList[i]);
            }
        }

        for (int i = 0; i < removeTargetList.Count; i++)
        {
            RemoveBuffAndNuff(removeTargetList[i]);
        }
        

    }



    /// <summary>
    /// Clears the dirty flag without recalculating anything.
    /// </summary>
    void RefreshStats() {

        IsCurOutdated = false;
    }
}
