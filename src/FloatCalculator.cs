/*
 * Keeps a base value and an ordered queue of operations (multiply, add, divide, percent increase)
 * and folds them into a float result only when it is read. Add appends an operation and marks both
 * cached values stale. Reading Result or Increment then applies just the entries not yet applied,
 * continuing from the cached result. SetBase wipes the queue and caches before storing the new
 * base, so operations must be added after it.
 */
using System.Collections.Generic;
using UnityEngine;
public class FloatCalculator : IStatCalculator<float>
{
    private float BaseNumber;
    private float ResultTemp;
    private float IncrementTemp;

    // 계산 순차 필요
    private int CalculatedIndexNum;
    /// <summary>
    /// Kept equal to the length of both lists (Add and Clear change all three together) and used as
    /// the upper bound of the fold.
    /// </summary>
    private int AddCount;

    /// <summary>
    /// Parallel to CalcTypeList by index; holds the operand of every operation type, not only
    /// percentages.
    /// </summary>
    private List<float> PercentList = new List<float>();
    private List<CalculationType> CalcTypeList = new List<CalculationType>();

    private bool isResultUpToDate;
    private bool isIncrementUpToDate;


    public float Base
    {
        get { return BaseNumber; }
    }
    public float Result
    {
        get
        {
            if (!isResultUpToDate)
            {
                Calculate();
            }

            return ResultTemp;
        }
    }
    public float Increment
    {
        get
        {
            if (!isIncrementUpToDate)
            {
                CalculateIncrement();
            }

            return IncrementTemp;
        }
    }

    /// <summary>
    /// Any operations added before this call are discarded, so changing the base means re-adding
    /// them.
    /// </summary>
    public void SetBase(float value)
    {
        Clear(); // 추가한 내용 삭제

        BaseNumber = value;

    }

    public void Add(CalculationType calcType, float value)
    {
        PercentList.Add(value);
        CalcTypeList.Add(calcType);

        ++AddCount;

        isResultUpToDate = false;
        isIncrementUpToDate = false;
    }


    private void CalculateIncrement()
    {
        if (!isResultUpToDate)
        {
            Calculate();
        }

        IncrementTemp = ResultTemp - BaseNumber;
        isIncrementUpToDate = true;
    }

    private void Calculate()
    {
        // On the first pass the fold restarts from the base; later passes keep the partly folded
        // value so earlier entries are not applied twice.
        if(CalculatedIndexNum == 0)
        {
            ResultTemp = BaseNumber;
        }

        // Example: base 200, Add(AddCalculation, 50), read Result gives 250 with the index at 1; a
        // later Add(MulitplyCalculation, 2) runs only index 1, giving 500.
        for (int i = CalculatedIndexNum; i < AddCount; i++)
        {
            switch (CalcTypeList[i])
            {
                case CalculationType.MulitplyCalculation:
                    ResultTemp *= PercentList[i];
                    break;
                case CalculationType.AddCalculation:
                    ResultTemp += PercentList[i];
                    break;
                case CalculationType.DivideCalculation:
                    ResultTemp /= PercentList[i];
                    break;

                case CalculationType.PercentIncrease:
                    Debug.LogError(ResultTemp);
                    // Scales by (value + 100) / 100: ResultTemp 200 with value 10 gives 200 * 110
                    // = 22000, then * 0.01 = 220; value -25 gives 150.
                    ResultTemp *= (PercentList[i] + 100);
                    Debug.LogError(ResultTemp);
                    ResultTemp *= 0.01f;
                    break;
            }
            Debug.Log(ResultTemp);
            CalculatedIndexNum++;
        }

        isResultUpToDate = true;
    }

    void Clear()
    {
        IncrementTemp = 0;
        ResultTemp = 0;
        CalculatedIndexNum = 0;
        BaseNumber = 0;
        isResultUpToDate = false;
        isIncrementUpToDate = false;
        AddCount = 0;

        PercentList.Clear();
        CalcTypeList.Clear();
    }

}
