using Keiwando.BigInteger;
using Xunit;

// The stat calculation chain: a factor's operations give its value, a calculator applies the
// factors to a base, and StatValidater hands every stat type to its calculator.
public class StatChainTests
{
    static NumericOperation Op(string value, CalculationType type)
    {
        return new NumericOperation().Set(value, type);
    }

    [Fact]
    public void Factor_RunsItsOperationsLeftToRight()
    {
        // As an epic sword perk builds it: (level + 1) times the sheet value, then more steps.
        var factor = new StatFactor(StatType.Field_Atk, OriginSystemType.EpicSword_EquipSwordPerk, CalculationType.PercentIncrease,
            Op("2", CalculationType.AddCalculation), Op("3", CalculationType.AddCalculation),
            Op("4", CalculationType.MulitplyCalculation), Op("5", CalculationType.DivideCalculation));
        Assert.Equal(4, factor.GetValue<int>());
        Assert.Equal("4", factor.GetValue<BigInteger>().ToString());
        Assert.Equal(4f, factor.GetValue<float>());
    }

    [Fact]
    public void Calculators_ApplyPercentAddAndDivideSteps()
    {
        var big = new BigIntegerCalculator();
        big.SetBase(new BigInteger("200"));
        big.Add(CalculationType.PercentIncrease, new BigInteger("15"));
        Assert.Equal("230", big.Result.ToString());
        Assert.Equal("30", big.Increment.ToString());
        // Steps added later apply on top of the result already worked out.
        big.Add(CalculationType.MulitplyCalculation, new BigInteger("3"));
        Assert.Equal("690", big.Result.ToString());

        var ints = new IntCalculator();
        ints.SetBase(7);
        ints.Add(CalculationType.PercentIncrease, 10);
        ints.Add(CalculationType.AddCalculation, 5);
        ints.Add(CalculationType.DivideCalculation, 2);
        Assert.Equal(6, ints.Result);
        Assert.Equal(-1, ints.Increment);
    }

    [Fact]
    public void Validater_KnowsEveryStatTypeAndPassesUnmodifiedStats()
    {
        // Instance builds a calculator for every StatType and throws for one it has no number
        // type for.
        var v = StatValidater.Instance;
        Assert.Equal("1234", v.GetValidatedResult(StatType.Field_Atk, new BigInteger("1234")).ToString());
        Assert.Equal("0", v.GetValidatedIncrement(StatType.Field_Mob_Hp_Decrease, new BigInteger("1000")).ToString());
        Assert.Equal(7, v.GetValidatedResult(StatType.Field_Crit_Chance, 7));
        Assert.Equal(2.5f, v.GetValidatedResult(StatType.Field_SoulAtk_Gauge_Charge, 2.5f));
    }
}
