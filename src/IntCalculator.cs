/*
 * Same lazy, resumable fold as the float calculator but over int: Add queues an operation and
 * marks the caches stale, Result and Increment apply only unapplied entries on demand, and SetBase
 * clears the queue before storing the base. All arithmetic is integer, so division and the percent
 * step truncate toward zero.
 */
using System.Collections.Generic;
using UnityEngine;
public class IntCalculator : IStatCalculator<int>
{
    /// <summary>
    /// Matches the entry count of both lists and bounds the fold loop.
    /// </summary>
    private int AddCount;
    private int BaseNumber;

    private int ResultTemp;
    private int IncrementTemp;

    // 계산 순차 필요
    private int CalculatedIndexNum;

    private List<int> PercentList = new List<int>();
    private List<CalculationType> CalcTypeList = new List<CalculationType>();

    private bool isResultUpToDate;
    private bool isIncrementUpToDate;

    public int Base
    {
        get { return BaseNumber; }
    }

    public int Result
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
    public int Increment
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


    public void SetBase(int value)
    {
        // Drops every queued operation; add them again after setting a new base.
        Clear();

        BaseNumber = value;
    }

    public void Add(CalculationType calcType, int value)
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

        // Can be negative when the operations lower the result below the base.
        IncrementTemp = ResultTemp - BaseNumber;
        isIncrementUpToDate = true;
    }

    private void Calculate()
    {
        // Only a fresh fold starts from the base; a resumed fold builds on the cached value.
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
                    // Integer division truncates toward zero: 7 / 2 gives 3, -7 / 2 gives -3.
                    ResultTemp /= PercentList[i];
                    break;

                case CalculationType.PercentIncrease:
                    // Multiplying before dividing keeps whole-percent steps exact: 200 with value
                    // 10 gives 22000 / 100 = 220, while 5 with value 10 gives 550 / 100 = 5, so
                    // small values can gain nothing.
                    ResultTemp *= (PercentList[i] + 100);
                    ResultTemp /= 100;

                    break;
            }
            // 처리를 한 즉시 index 증가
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
