/// <summary>
/// Picks the kind of step IStatCalculator.Add puts in its chain; AddCalculation is 0.
/// </summary>
public enum CalculationType
{
    AddCalculation,
    MulitplyCalculation,
    DivideCalculation,
    PercentIncrease
}
