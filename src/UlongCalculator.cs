/*
 * Unsigned 64-bit version of the same lazy operation queue: Add stores an operation and marks the
 * caches stale, the fold resumes from the first unapplied entry when Result or Increment is read,
 * and SetBase discards the queue and caches before storing the new base. All values are
 * non-negative, and division and the percent step truncate downward.
 */
using System.Collections.Generic;
using UnityEngine;
public class UlongCalculator : IStatCalculator<ulong>
{
    private ulong BaseNumber;

    private ulong ResultTemp;
    private ulong IncrementTemp;

    // 계산 순차 필요
    private int CalculatedIndexNum;
    /// <summary>
    /// Stays equal to the number of queued entries; Calculate folds from CalculatedIndexNum up to
    /// it.
    /// </summary>
    private int AddCount;

    private List<ulong> PercentList = new List<ulong>();
    private List<CalculationType> CalcTypeList = new List<CalculationType>();

    private bool isResultUpToDate;
    private bool isIncrementUpToDate;

    public ulong Base
    {
        get { return BaseNumber; }
    }
    public ulong Result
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
    public ulong Increment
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
    /// Clears queued operations and cached values first, so operations added earlier do not carry
    /// over.
    /// </summary>
    public void SetBase(ulong value)
    {
        Clear();

        BaseNumber = value;

    }

    public void Add(CalculationType calcType, ulong value)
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

        // If a multiply or divide leaves Result below Base, the increment is reported as 0.
        IncrementTemp = ResultTemp > BaseNumber ? ResultTemp - BaseNumber : 0;
        isIncrementUpToDate = true;
    }

    private void Calculate()
    {
        // A zero index means nothing has been folded yet, so the fold restarts from the base.
        if (CalculatedIndexNum == 0)
        {
            ResultTemp = BaseNumber;
        }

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
                    
                    // Example: 1000 with value 25 gives 1000 * 125 = 125000, then / 100 = 1250; 7
                    // with value 10 gives 770 / 100 = 7.
                    ResultTemp *= (PercentList[i] + 100);
                    
                    ResultTemp /= 100;

                    break;
            }

            // Advancing after each entry lets the next Calculate resume at the first unapplied
            // one.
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
