/// <summary>
/// Six members valued 0 to 5; crit_blade is the default.
/// </summary>
public enum TimeBasePerkFunctionType
{
    crit_blade,
    crit_blade_extra,
    soulatk_blade,
    soulatk_blade_extra,
    auto_buff_atk,
    auto_buff_soul_0
}
