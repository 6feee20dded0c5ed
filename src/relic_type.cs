public enum relic_type
{
    // saved type numbers 0..6 (RelicManager.Load_Relic)
    none,
    atk_mult,
    atk_bonus,
    crit_chance,
    soul_mult,
    soul_atk_charge,
    crit_mult
}
