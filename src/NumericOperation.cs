/*
 * Holds one operand as text together with the arithmetic step it applies, and parses that text
 * into int, float, ulong or BigInteger on each Get call. StatFactor chains these operands into a
 * result.
 */
using System;
using Keiwando.BigInteger;

public struct NumericOperation
{
    /// <summary>
    /// convert value to using T type in getter
    /// </summary>
    private string value;

    private CalculationType calculationType;

    public CalculationType GetCalType()
    {
        return calculationType;
    }

    public NumericOperation Set(string valueInput, CalculationType calcType)
    {
        value = valueInput;
        calculationType = calcType;

        // Because this is a struct, Set changes the variable it is called on and returns a copy of
        // it.
        return this;
    }

    public T Get<T>()
    {
        if (typeof(T) == typeof(int))
        {
            return (T)(object)int.Parse(value);
        }
        else if (typeof(T) == typeof(float))
        {
            return (T)(object)float.Parse(value);
        }
        else if (typeof(T) == typeof(ulong))
        {
            return (T)(object)ulong.Parse(value);
        }
        else if (typeof(T) == typeof(BigInteger))
        {
            // Text longer than two characters goes to the BigInteger string constructor; shorter
            // text such as "12" or "-5" is parsed as int and widened to long.
            if (value.Length > 2)
            {
                return (T)(object)new BigInteger(value);
            }
            else
            {
                return (T)(object)new BigInteger((long)int.Parse(value));
            }
        }
        else
        {      
            throw new Exception("NotMathcedValueType : " + typeof(T).Name);
        }
    }
}
