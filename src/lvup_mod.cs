/// <summary>
/// x1, x10 and x50 have the values 0, 1 and 2, not 1, 10 and 50.
/// </summary>
public enum lvup_mod
{
    x1,
    x10,
    x50
}
