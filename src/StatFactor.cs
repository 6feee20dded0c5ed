/*
 * Combines a chain of NumericOperation operands into one value for a stat, tagged with the stat,
 * its source system, a calculation type and an optional id. The first operand seeds the result,
 * and each later operand adds to it, multiplies it or divides it in array order, with no
 * precedence. GetValue<T> picks the numeric type and runs the matching Calculate method the first
 * time that type is asked for. After that it returns the cached answer. Each type has its own
 * answer field and done flag, so the four results are computed independently.
 */
using System;

using Keiwando.BigInteger;

public class StatFactor
{

    private StatType TargetStatType;

    private CalculationType CalculType;

    private OriginSystemType SystemTypeOriginated;

    /// <summary>
    /// The array passed in is stored as is, not copied, since a params call with an array argument
    /// hands over that same array. Element 0's own calculation type is never read.
    /// </summary>
    private NumericOperation[] numOperationList;

    private int intAnswer;
    private float floatAnswer;
    private BigInteger bigIntAnswer = (BigInteger)0;
    private ulong ulongAsnwer;

    /// <summary>
    /// Each flag is set once its Calculate method finishes and is never cleared, so later changes
    /// to the operands do not reach an answer already cached.
    /// </summary>
    private bool IsDone_Int, IsDone_Float, IsDone_Ulong, IsDone_BigInt;

    private string UniqueId = string.Empty;

    public StatFactor(StatType statType, OriginSystemType origin, CalculationType calcType, params NumericOperation[] numerics)
    {
        TargetStatType = statType;
        SystemTypeOriginated = origin;
        CalculType = calcType;
        numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// The bool parameter is not read, so this overload behaves the same as the params constructor
    /// above.
    /// </summary>
    public StatFactor(StatType statType, OriginSystemType origin, CalculationType calcType, NumericOperation[] numerics, bool doNothingbool)
    {
        TargetStatType = statType;
        SystemTypeOriginated = origin;
        CalculType = calcType;
        numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// A null id is stored as an empty string, the same value that constructors without an id leave
    /// in UniqueId.
    /// </summary>
    public StatFactor(string id, StatType statType, OriginSystemType origin, CalculationType calcType, params NumericOperation[] numerics)
    {
        UniqueId = id ?? string.Empty;
        TargetStatType = statType;
        SystemTypeOriginated = origin;
        CalculType = calcType;
        numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    public StatFactor(string id, StatType statType, OriginSystemType origin, CalculationType calcType, NumericOperation[] numerics, bool doNothingbool)
    {
        UniqueId = id ?? string.Empty;
        TargetStatType = statType;
        SystemTypeOriginated = origin;
        CalculType = calcType;
        numOperationList = numerics;

        if (numerics.Length == 0)
        {
            throw new Exception("NeedNumericOperationException");
        }
    }

    /// <summary>
    /// Folds the operands left to right in int arithmetic. For 5, Add 3, Multiply 2, Divide 3 the
    /// steps are 5, 8, 16 and then 5, because int division truncates toward zero. A calculation
    /// type outside add, multiply and divide throws before the answer or the flag is stored.
    /// </summary>
    public void CalculateAsInt()
    {
        int Answer = numOperationList[0].Get<int>();
        int Counter = numOperationList.Length;

        for (int i = 1; i < Counter; i++)
        {
            NumericOperation Operation = numOperationList[i];
            CalculationType WhatCalcuType = Operation.GetCalType();

            if (WhatCalcuType == CalculationType.AddCalculation)
            {
                Answer += Operation.Get<int>();
            }
            else if (WhatCalcuType == CalculationType.MulitplyCalculation)
            {
                Answer *= Operation.Get<int>();
            }
            else if (WhatCalcuType == CalculationType.DivideCalculation)
            {
                Answer /= Operation.Get<int>();
            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + WhatCalcuType.ToString());
            }
        }
        intAnswer = Answer;
        IsDone_Int = true;
    }

    public void CalculateAsFloat()
    {
        // Uses the same left-to-right fold as the int version, but division keeps the fraction: 5,
        // Add 3, Divide 16 gives 0.5.
        float Answer = numOperationList[0].Get<float>();

        int Counter = numOperationList.Length;

        for (int i = 1; i < Counter; i++)
        {
            NumericOperation operation = numOperationList[i];
            CalculationType WhatCalcuType = operation.GetCalType();

            if (WhatCalcuType == CalculationType.AddCalculation)
            {
                Answer += operation.Get<float>();
            }
            else if (WhatCalcuType == CalculationType.MulitplyCalculation)
            {
                Answer *= operation.Get<float>();
            }
            else if (WhatCalcuType == CalculationType.DivideCalculation)
            {
                Answer /= operation.Get<float>();
            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + WhatCalcuType.ToString());
            }
        }

        floatAnswer = Answer;
        IsDone_Float = true;
    }

    /// <summary>
    /// Folds in ulong arithmetic. Each operand's text must parse with ulong.Parse, so fractional
    /// text such as "1.5" throws a FormatException.
    /// </summary>
    public void CaluclateAsUlong()
    {
        ulong Answer = numOperationList[0].Get<ulong>();

        int Counter = numOperationList.Length;

        for (int i = 1; i < Counter; i++)
        {
            NumericOperation Operation = numOperationList[i];
            CalculationType WhatCalcuType = Operation.GetCalType();

            if (WhatCalcuType == CalculationType.AddCalculation)
            {
                Answer += Operation.Get<ulong>();
            }
            else if (WhatCalcuType == CalculationType.MulitplyCalculation)
            {
                Answer *= Operation.Get<ulong>();
            }
            else if (WhatCalcuType == CalculationType.DivideCalculation)
            {
                Answer /= Operation.Get<ulong>();
            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + WhatCalcuType.ToString());
            }

        }

        ulongAsnwer = Answer;
        IsDone_Ulong = true;
    }

    /// <summary>
    /// Folds in arbitrary-precision integers, so sums and products of long digit strings do not
    /// wrap, while division still yields an integer.
    /// </summary>
    public void CaluclateAsBigInt()
    {
        BigInteger Answer = numOperationList[0].Get<BigInteger>();

        int Counter = numOperationList.Length;

        for (int i = 1; i < Counter; i++)
        {
            NumericOperation Operation = numOperationList[i];

            CalculationType WhatCalculType = Operation.GetCalType();


            if (WhatCalculType == CalculationType.AddCalculation)
            {
                Answer += Operation.Get<BigInteger>();
            }
            else if (WhatCalculType == CalculationType.MulitplyCalculation)
            {
                Answer *= Operation.Get<BigInteger>();
            }
            else if (WhatCalculType == CalculationType.DivideCalculation)
            {
                Answer /= Operation.Get<BigInteger>();
            }
            else
            {
                throw new Exception("NotDefinedCalculationException : " + WhatCalculType.ToString());
            }
        }

        bigIntAnswer = Answer;
        IsDone_BigInt = true;
    }

    /// <summary>
    /// Dispatches on the requested type by comparing typeof(T). The cast through object is needed
    /// because a generic T cannot be cast straight from int or float. Only int, float, ulong and
    /// BigInteger are supported, and any other T throws. The first call for a type computes and
    /// caches its answer, and later calls for that type return the cached field without parsing
    /// again.
    /// </summary>
    public T GetValue<T>()
    {
        if (typeof(T) == typeof(int))
        {
            //int
            if (!IsDone_Int)
            {
                CalculateAsInt();
            }
            return (T)(object)intAnswer;
        }
        else if (typeof(T) == typeof(float))
        {
            //float
            if (!IsDone_Float)
            {
                CalculateAsFloat();
            }

            return (T)(object)floatAnswer;
        }
        else if (typeof(T) == typeof(ulong))
        {
            //ulong
            if (!IsDone_Ulong)
            {
                CaluclateAsUlong();
            }

            return (T)(object)ulongAsnwer;
        }
        else if (typeof(T) == typeof(BigInteger))
        {
            //BIgint
            if (!IsDone_BigInt)
            {
                CaluclateAsBigInt();
            }
            return (T)(object)bigIntAnswer;
        }
        else 
        {
            throw new Exception("NotMathcedValueType : " + typeof(T).Name);
        }
    }


    public CalculationType GetCalcType()
    {
        return CalculType;
    }

    public StatType GetStatType()
    {
        return TargetStatType;
    }

    public OriginSystemType GetOriginSystemType()
    {
        return SystemTypeOriginated;
    }

    public string GetUniqueId()
    {
        return UniqueId;
    }
}
