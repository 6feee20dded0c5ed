/*
 * Holds a unit's battle stats in serializable form and turns them into an InstantBattleStat for a
 * fight. Attack power and max HP are kept as decimal strings and parsed into BigInteger, so they
 * can exceed the range of long. The other stats are passed through unchanged.
 */
using Keiwando.BigInteger;
using System;
using UnityEngine;

[Serializable]
public class BattleStat
{
    public string AttackPower;
    public string HpMax;
    public float EvasionChance;
    public float DefencePercent;
    public float AttackDelay;
    public float CriticalChance;
    public int CriticalMult;
    public float SoulAtkCharge;
    public int SoulAtkMult;
    public float SoulAtkCritChance;
    public int SoulAtkCritMult;

    /// <summary>
    /// 현재 HP를 초기화하면서 InstantStat 클래스 객체로 반환하는 인터페이스 입니다. 
    /// </summary>
    public InstantBattleStat ToInstantBattleStat()
    {
        // Current HP is also parsed from HpMax, so every converted unit starts the fight at full
        // health.
        InstantBattleStat targetStat = new InstantBattleStat( 
            attackPowerinput : new BigInteger(AttackPower),
            hpMaxinput : new BigInteger(HpMax),
            hpCurinput : new BigInteger(HpMax),
            evasionPercentinput : EvasionChance,
            defencePercent : DefencePercent,
            attackDelayinput : AttackDelay,
            criticalChanceinput : CriticalChance,
            cirticalMultinput : CriticalMult,
            soulAtkChargeinput : SoulAtkCharge,
            soulAtkMultinput : SoulAtkMult,
            soulAtkCritChanceinput : SoulAtkCritChance,
            soulAtkCritMultinput : SoulAtkCritMult
            );
        return targetStat;
    }
}
