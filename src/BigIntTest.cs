/*
 * Times and compares several ways of turning a BigInteger into a short string with a letter suffix
 * for each factor of 1000. Key presses in Update run single conversions. The coroutines grow a
 * random decimal string by one digit per step and time each conversion with a Stopwatch. B_Test
 * and C_Test store the ticks and the outputs in dictionaries keyed by step index, and
 * TotalTestSave runs the tests in turn and appends those rows as JSON to a file. NumToAlphabet and
 * AlphabetToNum map between suffix letters and powers of 1000 in the same scheme ToStringBitly
 * uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using JsonFx.Json;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
/// <summary>
/// One saved row per step. The value fields hold elapsed Stopwatch ticks, the result fields hold
/// the produced strings, and lengthOfBigInt holds the step index.
/// </summary>
[Serializable]
public class DataForExperiment
{
    public string lengthOfBigInt;
    public string a_sample_value;
    public string b_sample_value;
    public string c_sample_value;
    public string a_sample_result;
    public string b_sample_result;
    public string c_sample_result;
}

public class BigIntTest : MonoBehaviour
{
    Text text;
    BigInteger curBig;
    string curScec_A;
    string curSec_B;
    string curSec_C;
    BigIntStringfier strf = new BigIntStringfier();
    /// <summary>
    /// Each B key press appends a zero, so after n presses the tested value is 10^n.
    /// </summary>
    string a = "1";
    BigIntStringfier biginStringFier = new BigIntStringfier();
    List<DataForExperiment> dataList = new List<DataForExperiment>();
    Dictionary<string, string> a_dict = new Dictionary<string, string>();
    Dictionary<string, string> b_dict = new Dictionary<string, string>();
    Dictionary<string, string> c_dict = new Dictionary<string, string>();
    Dictionary<string, string> a_dict_r = new Dictionary<string, string>();
    Dictionary<string, string> b_dict_r = new Dictionary<string, string>();
    Dictionary<string, string> c_dict_r = new Dictionary<string, string>();
    /// <summary>
    /// log10(2), about 0.30103, turns a count of shifted-out bits into decimal digits.
    /// </summary>
    float log2 = Mathf.Log10(2.0f);
    private void Start()
    {
        // C_Test writes its outputs into this Text component.
        text = gameObject.AddComponent<Text>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // This local shadows the field a, so key A does not affect the sequence used by key B.
            string a = "37708116622379572739489512024502438752670440280055313558152411426083151312751542695455166038094045374263052149991627539287799894637477106474409985713228969513794516451122152654293328514205703949049796658408521584445598142268652648880";
            Debug.Log(biginStringFier.ConvertToLogZipStr(new BigInteger(a)));
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            a = a + "0";
            curBig = new BigInteger(a);
            Stopwatch stop = new Stopwatch();
            stop.Start();
            string b = ToStringBitly(curBig);

            stop.Stop();
            var sce = stop.ElapsedTicks;
            curSec_B = sce + string.Empty;
            Debug.Log(b);
        }
    }
    /// <summary>
    /// Builds a mantissa and exponent from the hex digits and passes them to ConvertToAbridgedStr.
    /// Example: hex "1F" (31) gives [1600,1] for '1' and [1500,1] for 'F'. Both have index 0, so
    /// the sum is 3100, upper is 3100, lower is 1, and the value is read as 3.100 × 10^1.
    /// </summary>
    public string ToStringLightly(BigInteger thisb)
    {
        string val = thisb.ToHexString();
        if (val == "0")
        {
            return val;
        }
        int digit = val.Length;
        int upper = 0;
        int lower = 0;

        List<int[]> c = new List<int[]>();

        for (int i = 0; i < digit; i++)
        {
            int[] conv = GetAs_Int_size_4(val[i] + string.Empty, digit - 1 - i);
            c.Add(conv);
        }

        double sum = 0;
        for (int i = 0; i < c.Count; i++)
        {
            // The index is how many decimal exponents a digit sits below the leading digit, and it
            // scales that digit's mantissa down by that many powers of ten.
            int index = c[0][1] - c[i][1];
            sum += ((double)c[i][0]) * Math.Pow(0.1f, index);
        }


        upper = (int)Math.Round(sum);
        lower = c[0][1];

        return biginStringFier.ConvertToAbridgedStr(upper, lower);

    }

    /// <summary>
    /// Returns the digit times 16^digit as {round(10^fraction × 1000), floor(log10)}. A zero digit
    /// returns top 0, so it adds nothing to the sum.
    /// </summary>
    private int[] GetAs_Int_size_4(string hexStr, int digit)
    {
        int decNum = Convert.ToInt32(hexStr, 16);

        if (decNum == 0)
        {
            return new int[2] { 0, 1 };
        }
        // Each hex position is 4 bits, so log10(16^digit) equals digit × 4 × log10(2).
        double traceLog10 = digit * 4 * Math.Log10(2);
        double log10val = traceLog10 + Math.Log10(decNum);
        int bottom = (int)log10val;
        double res = log10val - bottom;
        double val = Math.Pow(10, res);
        int top = (int)Math.Round(val * 1000);
        return new int[2] { top, bottom };

    }

    /// <summary>
    /// Logs the values joined by commas, with a trailing comma.
    /// </summary>
    void DebugParams(params int[] a)
    {
        string output = string.Empty;
        foreach (var item in a)
        {
            output += item + ",";
        }
        Debug.Log(output);
    }


    /// <summary>
    /// Logs each ConvertToLogZipStr result until the string has 500 characters. It fills no
    /// dictionary, so a_dict stays empty and the saved a columns come out empty.
    /// </summary>
    IEnumerator A_Test()
    {
        string curString = "1";
        BigInteger bigInt = 1;
        BigInteger bigIntTemp = 1;
        bool isEnd = true;
        string cachA = string.Empty;
        while (isEnd)
        {
            Stopwatch stop = new Stopwatch();
            stop.Start();
            string A = strf.ConvertToLogZipStr(bigInt);
            stop.Stop();
            Debug.Log(A);
            var sce = stop.ElapsedTicks;
            yield return null;
            // Range with int bounds excludes 10, so one digit from 0 to 9 is added. The leading 1
            // stays, so the string never starts with zero.
            curString += UnityEngine.Random.Range(0, 10);
            bigInt = new BigInteger(curString);
            yield return null;
            if (curString.Length == 500)
            {
                isEnd = false;
            }
        }
    }
    /// <summary>
    /// Runs 1000 steps on values of 1 to 1000 digits. An exception is swallowed, the step index is
    /// logged, and that step's result is left empty.
    /// </summary>
    IEnumerator B_Test()
    {
        string curString = "1";
        BigInteger bigInt = 1;
        for (ulong i = 0; i < 1000; i++)
        {
            Stopwatch stop = new Stopwatch();
            stop.Start();
            string A = string.Empty;
            try
            {
                A = ToStringBitly(bigInt);

            }
            catch
            {
                Debug.Log(i);
            }


            stop.Stop();
            var sce = stop.ElapsedTicks;
            yield return null;
            // Dictionary.Add throws on a repeated key, so running this twice on the same component
            // fails at step 0.
            b_dict.Add(i + string.Empty, sce.ToString());
            curString += UnityEngine.Random.Range(0, 10);
            b_dict_r.Add(i + string.Empty, A);
            bigInt = new BigInteger(curString);
            yield return null;
            // Collecting between steps keeps garbage from earlier steps out of the next timed
            // window.
            System.GC.Collect();
        }
    }
    /// <summary>
    /// Same loop as B_Test, but the conversion is NumberChanger.Changer writing into text. The
    /// GetComponent lookup is inside the timed span, and a failed call clears text so the result is
    /// empty.
    /// </summary>
    IEnumerator C_Test()
    {
        string curString = "1";
        BigInteger bigInt = 1;
        for (ulong i = 0; i < 1000; i++)
        {
            Stopwatch stop = new Stopwatch();
            stop.Start();
            try
            {
                gameObject.GetComponent<NumberChanger>().Changer(null, bigInt, text);
            }
            catch
            {
                text.text = string.Empty;
            }

            string A = text.text;
            stop.Stop();
            var sce = stop.ElapsedTicks;
            yield return null;

            c_dict.Add(i + string.Empty, sce.ToString());
            curString += UnityEngine.Random.Range(0, 10);
            c_dict_r.Add(i + string.Empty, A);
            bigInt = new BigInteger(curString);
            yield return null;
            System.GC.Collect();
        }
    }

    /// <summary>
    /// Runs C, A and B in turn as nested coroutines, then writes one row per step index. Missing C
    /// and A entries become empty strings; B entries are looked up without that guard.
    /// </summary>
    IEnumerator TotalTestSave()
    {
        BigInteger bigInt = 0;
        yield return null;

        // In a coroutine started by Unity, yielding an IEnumerator runs it to completion before
        // the next line runs.
        yield return C_Test();
        Console.WriteLine("A 테스트 시작 ");
        yield return A_Test();
        Console.WriteLine(" B 테스트 시작 ");
        yield return B_Test();
        Console.WriteLine("C 테스트 시작 ");
 
        Console.WriteLine("테스트 종료 저장중 ");
        for (ulong i = 0; i < 1000; i++)
        {
            string c = string.Empty;
            string c_r = string.Empty;

            yield return null;
            try
            {
                c = c_dict[i + string.Empty];
                c_r = c_dict_r[i + string.Empty];
            }
            catch
            {
                
            }

            dataList.Add(
            new DataForExperiment()
            {
                lengthOfBigInt = i +string.Empty,
                a_sample_result = a_dict_r.ContainsKey(i + string.Empty) ? a_dict_r[i + string.Empty] : string.Empty,
                b_sample_result = b_dict_r[i + string.Empty],
                a_sample_value = a_dict.ContainsKey(i + string.Empty) ? a_dict[i + string.Empty] : string.Empty,
                b_sample_value = b_dict[i+string.Empty],
                c_sample_value = c,
                c_sample_result = c_r
            });
        }
        // FileMode.Append adds one more UTF-16 JSON line to the file on every run.
        string userInventoryJson = JsonWriter.Serialize(dataList);
        FileStream       f       = new FileStream("Assets/Resources/Data.txt", FileMode.Append, FileAccess.Write);
        StreamWriter     writer  = new StreamWriter(f, Encoding.Unicode);
        writer.WriteLine(userInventoryJson);
        writer.Close();

    }
    /// <summary>
    /// Abbreviates with one letter per factor of 1000. Up to 30 bits the value is exact, and below
    /// 1000 it is returned unchanged. Larger values keep only their top 30 bits so the long
    /// conversion cannot overflow; the dropped bits are added back through log2. Example: 2^40 (41
    /// bits) shifts by 11 to 2^29, giving log10 = 8.730 + 3.311 = 12.041. Its floor is exponent
    /// 12 with mantissa 1100, index 3 gives "D", the head is "1.1", and the result is "1.1D".
    /// </summary>
    public string ToStringBitly(BigInteger val)
     {
        int size = val.GetBitSize();
        if (size <= 30)
        {
            if (val < 1000)
            {
                return val.ToString();
            }
            else
            {
                return biginStringFier.ConverToAbridgedStr(val);
            }
        }

        // Keeping only the top 30 bits makes sure the value fits into a long.
        int shrinkLength = size - 30;
        BigInteger shrinkBig = BigInteger.RightShift(val, shrinkLength);
        long shrinkLong = BigInteger.ToInt64(shrinkBig);
        float log10ValFloat = Mathf.Log10(shrinkLong) + shrinkLength * log2;
        int tempNumOfDigit = Mathf.FloorToInt(log10ValFloat);
        float tempNumberFract = log10ValFloat - tempNumOfDigit;
        float headerTemp = Mathf.Pow(10, tempNumberFract);
        int resultHeader = Mathf.RoundToInt(headerTemp * 1000);
        int numOfDigit = tempNumOfDigit + 1;
        int alphabetIndex = (numOfDigit - 1) / 3 - 1;
        int lengthBeforeDot = (numOfDigit - 1) % 3;
        string alphabet = NumToAlphabet(alphabetIndex);
        string head = GetHeadString(resultHeader + string.Empty, lengthBeforeDot);
        return head + alphabet;
    }

    /// <summary>
    /// Keeps the first lengthBeforeDot+1 characters, and for inputs longer than 3 characters adds a
    /// dot and one more digit. Example: ("4567", 2) gives "456.7"; an input of three characters or
    /// fewer comes back as the prefix alone.
    /// </summary>
    public string GetHeadString(string numString, int lengthBeforeDot)
    {

        var dot = lengthBeforeDot + 1;
        var originalString = numString;
        string mantissa = string.Empty;
        if (numString.Length > 3)
        {
            mantissa = originalString.Substring(0, dot) + "." + originalString[dot];
        }
        else
        {
            mantissa = originalString.Substring(0, dot);
        }
        return mantissa;
    }

    /// <summary>
    /// Reads the letters as bijective base 26 (A=1, Z=26, AA=27, case-insensitive) and returns
    /// 10^(3 × sum). Example: "D" gives 4, so the result is 10^12, matching the suffix
    /// ToStringBitly gives for 10^12.
    /// </summary>
    public BigInteger AlphabetToNum(string inputAlphabet)
    {
        BigInteger curSum = 0;
        BigInteger toCarry = 0;
        for (int i = 0; i < inputAlphabet.Length; i++)
        {
            char c = inputAlphabet[i];
            int tempVal =  CharToNum(c) + 1 - 65;

            for (int j = i; j < inputAlphabet.Length -1; j++)
            {
                tempVal *= 26;
            }
            curSum += tempVal;
        }
        string lastString = "1";
        for (int i = 0; i < (curSum * 3); i++)
        {
            lastString += "0";
        }

        return new BigInteger(lastString);
    }

    /// <summary>
    /// Index to Alphabet
    /// </summary>
    /// <param name="inputIndex"> Alphabet + Number=== 손으로 만들어준 Index </param>
    /// <returns></returns>
    public string NumToAlphabet(int inputIndex)
    {
        if (inputIndex < 0)
        {
            return string.Empty;
        }
        int curIndex = inputIndex;
        int vsor = 26;
        string reverseString = string.Empty;
        bool isEnd = false;
        while (!isEnd)
        {
            int mod = curIndex % vsor;
            curIndex = curIndex / vsor;

            if (curIndex == 0)
            {
                isEnd = true;
            }

            // The decrement after dividing makes the higher positions count from 1, so 26 becomes
            // "AA" and not "BA".
            curIndex--;
            reverseString += NumToChar(mod);
        }
        string a = string.Empty;

        for (int i = reverseString.Length - 1; i >= 0; i--)
        {
            a += reverseString[i];
        }

        return a;
    }

    /// <summary>
    /// Adds the ASCII code of 'A', so 0 to 25 map to 'A' to 'Z'.
    /// </summary>
    private char NumToChar(int index_0_from_25)
    {
        int a = index_0_from_25 + 65;
        return (char)a;
    }
    /// <summary>
    /// Returns the uppercase letter's character code, not 0 to 25; AlphabetToNum subtracts 65
    /// itself.
    /// </summary>
    private int CharToNum(char alphabet)
    {
        return char.ToUpper(alphabet);
    }
}
