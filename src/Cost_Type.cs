/// <summary>
/// Six cost kinds in declared order, soul as 0 through sp as 5.
/// </summary>
public enum Cost_Type
{
    soul,
    rp,
    ms,
    rfp,
    ruby,
    sp
}
