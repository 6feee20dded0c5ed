/// <summary>
/// Seven reward kinds valued 0 to 6, with ruby first as the default.
/// </summary>
public enum Reward_Type
{
    ruby,
    sp,
    exp,
    us,
    melee_helper_piece,
    range_helper_piece,
    elemental
}
