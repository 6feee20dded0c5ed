using System.Collections.Generic;
using Keiwando.BigInteger;
/// <summary>  
/// 스텟 계산기에서 사용되는 빅 인티저 계산기  
/// 퍼센트에 따른 원본 + 증가 + 감소값을 계산해서 도출합니다.
/// 한번 계산한 결과는 저장하며 이전 원본으로 부터 몇개의 셀렉터가 추가되어서 다시 계산을 해야하는지 내부에 변수로 기록해 놓습니다.
/// </summary>
public class BigIntegerCalculator : IStatCalculator<BigInteger>
{
    private List<BigInteger> PercentList = new List<BigInteger>();
    private List<CalculationType> CalcTypeList = new List<CalculationType>();

    private BigInteger BaseNumber = 0;
    private BigInteger ResultTemp = 0;
    private BigInteger IncrementTemp = 0;

    private int CalculatedIndexNum = 0;
    private int AddCount = 0;

    private bool isResultUpToDate = false;
    private bool isIncrementUpToDate = false;



    /// <summary>  
    /// 계산기의 밑바탕이 되는 원본 Base  
    /// </summary>  
    public BigInteger Base
    {
        get { return BaseNumber; }
    }

    /// <summary>  
    /// 계산 결과 반환 실패 시 계산하도록 코드  
    /// </summary>  
    public BigInteger Result
    {
        get
        {
            if(isResultUpToDate == false)
                Calculate();
            return ResultTemp;
        }
    }

    /// <summary>  
    /// 중가량 반환 실패 시 계산하도록 코드  
    /// </summary>  
    public BigInteger Increment
    {
        get
        {
            if(isIncrementUpToDate == false)
                CalculateIncrement();
            return IncrementTemp;
        }

    }

    /// <summary>  
    /// BaseNumber를 세팅하면 계산자가 초기화 됨.  
    /// </summary>  
    /// <param name="value"></param>  
    public void SetBase(BigInteger value)
    {
        // Setting a base resets every step added before.
        Clear();
        BaseNumber = value;
    }
    /// <summary>  
    /// 계산자가 계산할 값 추가 방법  
    /// </summary>  
    /// <param name="calcType"></param>  
    /// <param name="value"></param>  
    public void Add(CalculationType calcType, BigInteger value)
    {
        PercentList.Add(value);
        CalcTypeList.Add(calcType);
        AddCount++;

        isResultUpToDate = false;
        isIncrementUpToDate = false;
    }

    private void CalculateIncrement()
    {
        // 혹시모를 예외를 대비하여 결과값 계산이 끝나 있지 않을 경우,
        // 결과값 계산 루틴을 호출 함. 
        if (isResultUpToDate == false)
            Calculate();
        // Increment is the change from base after all steps, so it can be negative when divide
        // steps are used.
        IncrementTemp = ResultTemp - BaseNumber;
        isIncrementUpToDate = true;
    }

    private void Calculate()
    {
        // Results are built step by step: only entries added since the last Calculate are applied
        // on top of ResultTemp.
        if (CalculatedIndexNum == 0)
            ResultTemp = BaseNumber;

        int tempIndexNum = CalculatedIndexNum;
        int addCount = 0;

        for (int i = tempIndexNum; i < AddCount; i++)
        {
            switch (CalcTypeList[i])
            {
                case CalculationType.MulitplyCalculation:
                    ResultTemp *= PercentList[i];
                    break;
                case CalculationType.AddCalculation:
                    BigInteger addValue = PercentList[i];
                    for (int j = 0; j < addCount; j++)
                        addValue *= 100;
                    ResultTemp += addValue;
                    break;
                case CalculationType.DivideCalculation:
                    ResultTemp /= PercentList[i];
                    break;
                case CalculationType.PercentIncrease:
                    // Percentages stay in integers by multiplying by (p + 100). With base 200 and
                    // +50%, this gives 30000, and two digits are dropped at the end to give 300.
                    ResultTemp *= (PercentList[i] + 100);
                    addCount++;
                    break;
            }
            CalculatedIndexNum++;
        }

        if(addCount > 0)
        {
            string tempStr = ResultTemp.ToString();
            // Two trailing digits are cut for each percent step in this pass, which truncates
            // rather than rounds; if the value has no more digits than that, the result becomes 0.
            int num = tempStr.Length - (addCount * 2);
            if (num > 0)
                ResultTemp = new BigInteger(tempStr.Substring(0, num));
            else
                ResultTemp = 0;
        }

        isResultUpToDate = true;
    }

    private void Clear()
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
