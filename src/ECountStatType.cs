/// <summary>
/// Ten stat kinds numbered 0 to 9; AttackPower is the default value.
/// </summary>
public enum ECountStatType
{
    AttackPower,
    CritChacne,
    SoulAtkPower,
    CritAtkPower,
    DashAtkPower,
    MobSkipChance,
    SoulAtkCharge,
    SwordsmanshipCost,
    SoulCritChance,
    DropSoulCritChance
}
