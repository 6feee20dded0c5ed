/// <summary>
/// Holds one perk stat effect: stat id, calculation type, value and level.
/// </summary>
public class EpicSwordPerkEffect
{
    public string StatId;
    public CalculationType OperatorType;
    public int Value;
    public int Level;
}
