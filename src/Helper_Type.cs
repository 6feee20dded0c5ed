/// <summary>
/// melee is 0 and the default; range is 1.
/// </summary>
public enum Helper_Type
{
    melee,
    range
}
