/*
 * Turns large BigInteger values into short display strings and back. The digit count picks a group
 * index, one step per three digits starting at the thousands. NumToAlphabet writes that index as
 * letters A, B … Z, AA, AB, like spreadsheet columns, and GetHeadString keeps the leading one to
 * three digits plus one decimal digit. ConvertToLogZipStr estimates the digit count of very large
 * values from their top bits with a base-10 logarithm, while ConvertAbridgedToBigInteger uses
 * AlphabetToNum to turn the letters back into a power of ten. A single shared instance sits in
 * static_bigIntStringFier.
 */
using UnityEngine;
using System;
using System.Globalization;
using Keiwando.BigInteger;

public static class static_bigIntStringFier {
    public static BigIntStringfier bigIntStringfier = new BigIntStringfier();
}

public class BigIntStringfier
{

    /// <summary>
    /// log10(2), about 0.30103; multiplying a bit shift by it turns the shift into decimal digits.
    /// </summary>
    float log2 = Mathf.Log10( 2);
    public BigIntStringfier()
    {
    
    }

    /// <summary>
    /// Formats a value given as leading digits head and a decimal exponent length. Head 123 with
    /// length 4 is a five-digit number, so the head is padded to 1230 and the result is 12.3A.
    /// Heads longer than four characters are cut to four.
    /// </summary>
    public string ConvertToAbridgedStr(double head ,int length)
    {
        int numOfDigit = length + 1;
        

        int fourPairNumber =  (numOfDigit -1) / 3 - 1;
        int digitUnderFourPair = (numOfDigit - 1) % 3;

        string headString = head.ToString();

        if (numOfDigit < 4)
        {
            headString = headString.Substring(0, numOfDigit);
            return headString;
        }
        
            if (headString.Length < 4)
        {
            for (int i = 0; i < 4 - headString.Length; i ++) { headString += "0"; }
        }

        if(headString.Length > 4)
        {
            headString = headString.Substring(0, 4);
        }

        string resultHeadStr = GetHeadString(headString, digitUnderFourPair);

        string resultTailStr = NumToAlphabet(fourPairNumber);

        string result = resultHeadStr + resultTailStr;
        return result;

    }
    /// <summary>
    /// 1234567 has seven digits: group index (7-1)/3-1 = 1 and (7-1)%3 = 0 extra leading digits, so
    /// the head is 1.2 and the letter B, giving 1.2B. Likewise 1234 gives 1.2A and 12345 gives
    /// 12.3A. Digits are cut, not rounded, and values under four digits are returned as they are.
    /// </summary>
    public string ConverToAbridgedStr(BigInteger bigIntValue)
    {
        string bigIntValueStr = bigIntValue.ToString();
        int numOfDigit = bigIntValueStr.Replace(" ", string.Empty).Length;

        int fourPairNumber = (numOfDigit - 1) / 3 - 1;
        int digitUnderFourPair = (numOfDigit - 1) % 3;

        if (numOfDigit < 4)
        {
            return bigIntValueStr;
        }

        string resultHeadStr = GetHeadString(bigIntValueStr, digitUnderFourPair);

        string resultTailStr = NumToAlphabet(fourPairNumber);
        string result = resultHeadStr + resultTailStr;
        return result;

    }

    /// <summary>
    /// Values at or below zero print as 0, values under 1000 print in full, and values up to 96
    /// bits use the exact digit count. Larger values are shifted right so only their top bits
    /// remain for a ulong. Any exception falls back to the exact digit-based formatting.
    /// </summary>
    public string ConvertToLogZipStr(BigInteger bigInt)
    { 

        try
        {
            BigInteger input = bigInt;
            Debug.Log((object)input );
            int bitSize;
            //bigInt가 0 이하인 경우
            if (input <= (BigInteger)0)
            {
                return "0";
            }
            //bigInt가 고성능인 일반 접근 가능 영역인 경우.
            bitSize = input.GetBitSize();
            Debug.Log("비트 사이즈 :  " + bitSize);
            if (bitSize <= 96)
            {

                if (input < (BigInteger)1000)
                {
                return input.ToString();
                }
                return ConverToAbridgedStr(input);

            }
            //bigInt가 너무 큰 경우 ( 일반 ulong에 다 표시할 수 없는 경우 ) log10+으로 바로 계산해준다.
            int shiftValue = bitSize- 30;
            // The shifted header must fit in a ulong; if the conversion still throws, the value is
            // formatted from its full digit string instead.
            if (bitSize == 128)
            {
                shiftValue = 64;
            }
            BigInteger shifted = BigInteger.RightShift(input, shiftValue);
            Debug.Log("줄어들어서 :  " + shifted);
            ulong header =0;
            try
            {
                 header = BigInteger.ToUInt64(shifted);
            }
            catch (Exception e)
            {
                Debug.LogError(input.ToString() + e.Message + "," + e.StackTrace + "," + e.Data) ;
                return ConverToAbridgedStr(input);
            }
            

            // log10 of the value is rebuilt as log10(header) plus the shift times log10(2). A log
            // of 30.0914 gives exponent 30 and fraction 0.0914; 10^0.0914 is about 1.234, so the
            // header is 1234. The value then has 31 digits, group index 9 is J, and the result is
            // 1.2J.
            float tempLog = Mathf.Log10(header) + shiftValue * log2;
            Debug.Log(header + " ,로그템프  :  " + tempLog);
            int tempNumOfDigit = Mathf.FloorToInt(tempLog);
            float tempNumberFract = tempLog - tempNumOfDigit ;

            float headerTemp = Mathf.Pow(10,tempNumberFract);
            int resultHeader= Mathf.RoundToInt(headerTemp * 1000);

            int resultLog = tempNumOfDigit;
            int numOfDigit = resultLog + 1;
            Debug.Log(" 자릿수넘버  :  " + numOfDigit);
            int fourPairNumber = (numOfDigit - 1) / 3 - 1;
            int digitUnderFourPair = (numOfDigit - 1) % 3;

            string resultTailStr = NumToAlphabet(fourPairNumber);

            string resultHeadStr = GetHeadString(resultHeader.ToString(), digitUnderFourPair);
            return resultHeadStr + resultTailStr;
        }
        catch (Exception e)
        {

            Debug.LogError(bigInt.ToString() + e.Message + "," + e.StackTrace + "," + e.Data) ;
            return ConverToAbridgedStr(bigInt);
        }

    }

    /// <summary>
    /// Same digit-based formatting as the BigInteger overload, for a number already in string form;
    /// spaces are left out of the digit count.
    /// </summary>
    public string ConverToAbridgedStr(string bigIntValuStr)
    {
        string bigIntValueStr = bigIntValuStr;
        int numOfDigit = bigIntValueStr.Replace(" ", string.Empty).Length;

        int fourPairNumber = (numOfDigit - 1) / 3 - 1;
        int digitUnderFourPair = (numOfDigit - 1) % 3;

        if (numOfDigit < 4)
        {
            return bigIntValueStr;
        }

        string resultHeadStr = GetHeadString(bigIntValueStr, digitUnderFourPair);
        string resultTailstr = string.Empty;
        resultTailstr = NumToAlphabet(fourPairNumber);
        string result = resultHeadStr + resultTailstr;
        return result;

    }

    /// <summary>
    /// Reverses the abridged form: the leading digits and dots are the head, the rest are group
    /// letters. For 1.2B, head 1.2 times 100 is 120, B is 10^6, and the product 120000000 over 100
    /// gives 1200000. Null or empty input gives null, and a string of only digits and dots goes
    /// whole to the BigInteger constructor. Input starting with a letter leaves an empty head that
    /// float.Parse rejects.
    /// </summary>
    public BigInteger ConvertAbridgedToBigInteger(string abridgedBigintStr)
    {
        if (string.IsNullOrEmpty(abridgedBigintStr))
        {
            return null;
        }
        int divIndex = 0;

        for (int i = 0; i < abridgedBigintStr.Length; i++)
        {
            if (char.IsDigit(abridgedBigintStr[i]) == false && abridgedBigintStr[i] != '.')
            {
                divIndex = i;
                break;
            }
            else
            {
                if (i == abridgedBigintStr.Length - 1)
                {
                    return new BigInteger(abridgedBigintStr);
                }
            }
        }
        string frontValueStr = abridgedBigintStr.Substring(0, divIndex);
        string backValueStr = abridgedBigintStr.Substring(divIndex);
        float frontFloat = float.Parse(frontValueStr, CultureInfo.InvariantCulture) * 100;
        BigInteger frontInt = AlphabetToNum(backValueStr);

        // Scaling the head by 100 before the int cast keeps two of its decimals; the division
        // below takes that factor back out.
        BigInteger front = (BigInteger)(int)frontFloat;
        BigInteger result = front * frontInt;
        if (result > (BigInteger)100)
        {
            result /= (BigInteger)100;
        }

        return result;

    }

    /// <summary>
    /// Takes lengthBeforeDot+1 leading digits and, when the string has more than three characters,
    /// a dot and the next digit: ("1234567", 0) gives 1.2 and ("12345", 1) gives 12.3.
    /// lengthBeforeDot must be 0 to 2 so that decimal digit exists.
    /// </summary>
    public string GetHeadString(string numString, int lengthBeforeDot)
    {
        int length = lengthBeforeDot + 1;
        string tempString = numString;
        string temp = string.Empty;
        if (numString.Length > 3)
        {
            temp = tempString.Substring(0, length) + "." + tempString[length];
        }
        else
        {
            temp = tempString.Substring(0, length);
        }


        return temp;

    }

    /// <summary>
    /// Reads the letters as a base-26 number with A as 1, so A is 1, Z is 26 and AA is 27. It
    /// returns 10 to the power of three times that number: A gives 1000 and B gives 10^6.
    /// Lower-case letters count as upper-case.
    /// </summary>
    public BigInteger AlphabetToNum(string inputAlphabet)
    {
        BigInteger val = 0;



        for (int i = 0; i < inputAlphabet.Length; i++)
        {

            var c = inputAlphabet[i];
            int increasValue = CharToNum(c) + 1 - CharToNum('A');
            for (int j = i; j < inputAlphabet.Length - 1; j++)
            {
                increasValue *= 26;
            }
            val += increasValue;
        }
        string zero = "1";
        for (int i = 0; i < val * 3; i++)
        {
            zero += "0";
        }
        return new BigInteger(zero);
    }
    /// <summary>
    /// Writes a group index as letters so that AlphabetToNum reads index n back as n+1: 0 gives A,
    /// 25 gives Z, 26 gives AA and 27 gives AB. Letters are collected lowest first and reversed at
    /// the end. Negative indexes give an empty string.
    /// </summary>
    public string NumToAlphabet(int inputIndex)
    {
        if (inputIndex < 0)
        {
            return string.Empty;
        }
        int temp = inputIndex;
        int divide = 26;
        string result = string.Empty;
        bool isEnd = false;
        while (isEnd == false)
        {
            int remainder = temp % divide;
            temp = temp / divide;
            if (temp == 0)
            {
                isEnd = true;
            }
            // Subtracting one from the quotient is what makes 26 come out as AA rather than BA.
            temp--;

            result += NumToChar(remainder);
        }
        string realResult = string.Empty;
        for (int i = result.Length - 1; i >= 0; i--)
        {
            realResult += result[i];
        }
        return realResult;
    }

    /// <summary>
    /// 0 maps to 'A' and 25 to 'Z' by offsetting from the ASCII code of 'A'.
    /// </summary>
    char NumToChar(int index_0_from_25)
    {
        int civilNum = index_0_from_25 + 65;
        return (char)(civilNum);
    }

    /// <summary>
    /// Returns the character code of the upper-case letter; AlphabetToNum uses only differences
    /// between such codes.
    /// </summary>
    int CharToNum(char alphabet)
    {
        return Char.ToUpper(alphabet);
    }



}
