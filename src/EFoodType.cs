public enum EFoodType
{
    // same values as EInstantStatType none..food_atk; dash_speed..atk are food 0..3
    none,
    dash_speed,
    crit_chance,
    drop_soul,
    atk
}
