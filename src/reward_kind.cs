public enum reward_kind
{
    ruby,
    potion_atk,
    potion_time,
    potion_speed,
    rfp,
    sp_boost,
    epicSwordGacha
}
