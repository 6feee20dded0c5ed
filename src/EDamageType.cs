/// <summary>
/// Five damage kinds valued 0 to 4; Normal is 0 and therefore the default.
/// </summary>
public enum EDamageType
{
    Normal,
    Critical,
    SoulAtk,
    SoulAtk_Crit,
    Skill
}
