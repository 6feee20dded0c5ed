/// <summary>
/// MobData loads "Monster/animator_" plus the member name and reads row (int)kind of the mob_name
/// sheet.
/// </summary>
public enum mob_list
{
    dragon_red,
    king_skull,
    dragon_black,
    time_keeper,
    hunter,
    rp_golem,
    mimic_rp,
    angel,
    towerGuard
}
