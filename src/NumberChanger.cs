/*
 * Turns very large BigInteger values into short labels such as "12.3A" or "4.0BZ" and writes them
 * into a UI Text. It also offers percentage and multiplication helpers that leave their results in
 * public fields. Thresholds are powers of 1000: single letters A to Z stand for 10^3 to 10^78, and
 * the fixed fields for AA to AZ and BA to BZ continue to 10^234. The arrays NUM_C to NUM_O hold CA
 * through OZ, which Awake fills in order up to 10^1248. Changer tries the tiers from largest to
 * smallest, so the first threshold the value reaches picks the suffix, and it keeps one decimal by
 * dividing by a tenth of that threshold. Changer needs Awake to have run first, and every helper
 * call that computes overwrites the shared result field it writes.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake on it; the static instance and the arrays are ready for
/// Changer only after that call.
/// </summary>
public class NumberChanger : MonoBehaviour
{
    #region 巨大數字集合
    public Text txt_nc_result;
    /// <summary>
    /// NUM_C through NUM_O each hold the 26 two-letter tiers that start with their letter, index 0
    /// for ...A up to index 25 for ...Z. Awake and BuildNumber index 0 to 25, so every array needs
    /// at least 26 elements. Each element carries a number threshold and a tail suffix.
    /// </summary>
    public BIG_NUM[] NUM_C;
    public BIG_NUM[] NUM_D;
    public BIG_NUM[] NUM_E;
    public BIG_NUM[] NUM_F;
    public BIG_NUM[] NUM_G;
    public BIG_NUM[] NUM_H;
    public BIG_NUM[] NUM_I;
    public BIG_NUM[] NUM_J;
    public BIG_NUM[] NUM_K;
    public BIG_NUM[] NUM_L;
    public BIG_NUM[] NUM_M;
    public BIG_NUM[] NUM_N;
    public BIG_NUM[] NUM_O;
    #endregion

    #region 數值設定
    /// <summary>
    /// Single-letter thresholds: num_a is 10^3 and each following field adds three zeros, so num_z
    /// is 10^78. Changer divides each one by 10 to keep one decimal place, and that division stays
    /// exact because every threshold is a power of ten of at least 1000.
    /// </summary>
    BigInteger num_a = new BigInteger("1000");
    BigInteger num_b = new BigInteger("1000000");
    BigInteger num_c = new BigInteger("1000000000");
    BigInteger num_d = new BigInteger("1000000000000");
    BigInteger num_e = new BigInteger("1000000000000000");
    BigInteger num_f = new BigInteger("1000000000000000000");
    BigInteger num_g = new BigInteger("1000000000000000000000");
    BigInteger num_h = new BigInteger("1000000000000000000000000");
    BigInteger num_i = new BigInteger("1000000000000000000000000000");
    BigInteger num_j = new BigInteger("1000000000000000000000000000000");
    BigInteger num_k = new BigInteger("1000000000000000000000000000000000");
    BigInteger num_l = new BigInteger("1000000000000000000000000000000000000");
    BigInteger num_m = new BigInteger("1000000000000000000000000000000000000000");
    BigInteger num_n = new BigInteger("1000000000000000000000000000000000000000000");
    BigInteger num_o = new BigInteger("1000000000000000000000000000000000000000000000");
    BigInteger num_p = new BigInteger("1000000000000000000000000000000000000000000000000");
    BigInteger num_q = new BigInteger("1000000000000000000000000000000000000000000000000000");
    BigInteger num_r = new BigInteger("1000000000000000000000000000000000000000000000000000000");
    BigInteger num_s = new BigInteger("1000000000000000000000000000000000000000000000000000000000");
    BigInteger num_t = new BigInteger("1000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_u = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_v = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_w = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_x = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_y = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_z = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000");
    /// <summary>
    /// num_aa to num_az continue the sequence from 10^81 to 10^156, one factor of 1000 per letter.
    /// </summary>
    BigInteger num_aa = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ab = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ac = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ad = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ae = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_af = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ag = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ah = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ai = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_aj = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ak = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_al = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_am = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_an = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ao = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ap = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_aq = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ar = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    public BigInteger num_as = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_at = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_au = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_av = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_aw = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ax = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    BigInteger num_ay = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
    /// <summary>
    /// From here each string is built as a 1 followed by a counted run of zeros. The count grows by
    /// 3 per field, matching the literal strings above, where num_ay has 153 zeros.
    /// </summary>
    BigInteger num_az = new BigInteger("1" + new string('0', 156));
    /// <summary>
    /// BA is 10^159, and each later field adds three zeros up to num_bz at 10^234, which Awake uses
    /// as the base for the CA tier.
    /// </summary>
    public BigInteger num_ba = new BigInteger("1" + new string('0', 159));
    BigInteger num_bb = new BigInteger("1" + new string('0', 162));
    BigInteger num_bc = new BigInteger("1" + new string('0', 165));
    BigInteger num_bd = new BigInteger("1" + new string('0', 168));
    BigInteger num_be = new BigInteger("1" + new string('0', 171));
    BigInteger num_bf = new BigInteger("1" + new string('0', 174));
    BigInteger num_bg = new BigInteger("1" + new string('0', 177));
    BigInteger num_bh = new BigInteger("1" + new string('0', 180));
    BigInteger num_bi = new BigInteger("1" + new string('0', 183));
    BigInteger num_bj = new BigInteger("1" + new string('0', 186));
    BigInteger num_bk = new BigInteger("1" + new string('0', 189));
    BigInteger num_bl = new BigInteger("1" + new string('0', 192));
    BigInteger num_bm = new BigInteger("1" + new string('0', 195));
    BigInteger num_bn = new BigInteger("1" + new string('0', 198));
    BigInteger num_bo = new BigInteger("1" + new string('0', 201));
    BigInteger num_bp = new BigInteger("1" + new string('0', 204));
    BigInteger num_bq = new BigInteger("1" + new string('0', 207));
    BigInteger num_br = new BigInteger("1" + new string('0', 210));
    BigInteger num_bs = new BigInteger("1" + new string('0', 213));
    BigInteger num_bt = new BigInteger("1" + new string('0', 216));
    BigInteger num_bu = new BigInteger("1" + new string('0', 219));
    BigInteger num_bv = new BigInteger("1" + new string('0', 222));
    BigInteger num_bw = new BigInteger("1" + new string('0', 225));
    BigInteger num_bx = new BigInteger("1" + new string('0', 228));
    BigInteger num_by = new BigInteger("1" + new string('0', 231));
    public BigInteger num_bz = new BigInteger("1" + new string('0', 234));

    //大寫字母
    string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    #endregion

    /// <summary>
    /// Holds the scaled one-decimal value during a formatting call and keeps the last call's value
    /// afterwards.
    /// </summary>
    float result_num;
    /// <summary>
    /// Set in Awake to the component that ran it; if more than one NumberChanger wakes, the last
    /// one assigned stays.
    /// </summary>
    public static NumberChanger instance;
    /// <summary>
    /// Decimal text of the scaled quotient, reused by every formatting branch.
    /// </summary>
    string num_string;
    /// <summary>
    /// Suffix picked by the most recent formatting call.
    /// </summary>
    string num_name;
    public string result_num_string;

    /// <summary>
    /// Written by Persent_Counter. It starts at zero, and a call with persent of zero or less
    /// leaves the previous value in place.
    /// </summary>
    public BigInteger persent_result = new BigInteger("0");
    /// <summary>
    /// Shared output of Percent_Counter, its v3, v4 and v5 variants and BigIntPercent. Each call
    /// that computes overwrites it, so it reflects the latest such call.
    /// </summary>
    public BigInteger percent_answer = new BigInteger("0");
    /// <summary>
    /// Picks the divisor in Percent_Counter_v5: 10 when repeat is a multiple of 10, otherwise 1.
    /// </summary>
    int v5_amount;
    public BigInteger muilty_times_result;

    /// <summary>
    /// Fills the number threshold of every two-letter array from CA upward. Each tier's first entry
    /// is 1000 times the previous tier's last, so the arrays must be filled in alphabetical order.
    /// Changer compares against these numbers for anything above BZ.
    /// </summary>
    private void Awake()
    {
        instance = this;
        {
            // Adding the string "000" to a BigInteger turns it into its decimal text with three
            // zeros appended, which the constructor parses back. This amounts to multiplying by
            // 1000: num_bz at 10^234 gives CA at 10^237.
            NUM_C[0].number = new BigInteger(num_bz + "000");               //CA

            //CB
            for (int i = 1; i < 26; i++)
            {
                // Each entry is 1000 times the one before, so NUM_C[i] is 10^(237+3i) and
                // NUM_C[25], the CZ tier, is 10^312.
                NUM_C[i].number = new BigInteger(NUM_C[i - 1].number + "000");
            }

            // Starting from CZ at 10^312 this makes DA 10^315. Each letter group spans 26 tiers,
            // or 78 orders of magnitude, so group starts step by 78: EA 10^393, FA 10^471, GA
            // 10^549.
            NUM_D[0].number = new BigInteger(NUM_C[25].number + "000");           //DA

            //DB
            for (int i = 1; i < 26; i++)
            {
                // For the C to K arrays only number is set here; the tail text Changer shows for
                // them is whatever those elements already hold.
                NUM_D[i].number = new BigInteger(NUM_D[i - 1].number + "000");
            }

            NUM_E[0].number = new BigInteger(NUM_D[25].number + "000");           //EA

            //EB
            for (int i = 1; i < 26; i++)
            {
                NUM_E[i].number = new BigInteger(NUM_E[i - 1].number + "000");
            }

            NUM_F[0].number = new BigInteger(NUM_E[25].number + "000");           //FA

            //FB
            for (int i = 1; i < 26; i++)
            {
                NUM_F[i].number = new BigInteger(NUM_F[i - 1].number + "000");
            }

            // GA lands at 10^549 and GZ at 10^624.
            NUM_G[0].number = new BigInteger(NUM_F[25].number + "000");           //GA

            //GB
            for (int i = 1; i < 26; i++)
            {
                NUM_G[i].number = new BigInteger(NUM_G[i - 1].number + "000");
            }

            // HA lands at 10^627, and the same step gives IA 10^705, JA 10^783 and KA 10^861.
            NUM_H[0].number = new BigInteger(NUM_G[25].number + "000");           //HA

            //HB
            for (int i = 1; i < 26; i++)
            {
                NUM_H[i].number = new BigInteger(NUM_H[i - 1].number + "000");
            }

            NUM_I[0].number = new BigInteger(NUM_H[25].number + "000");           //IA

            //IB
            for (int i = 1; i < 26; i++)
            {
                NUM_I[i].number = new BigInteger(NUM_I[i - 1].number + "000");
            }

            NUM_J[0].number = new BigInteger(NUM_I[25].number + "000");           //JA

            //JB
            for (int i = 1; i < 26; i++)
            {
                NUM_J[i].number = new BigInteger(NUM_J[i - 1].number + "000");
            }

            // This group ends with KZ at 10^936, which BuildNumber uses next as the base for LA at
            // 10^939.
            NUM_K[0].number = new BigInteger(NUM_J[25].number + "000");           //KA

            //KB
            for (int i = 1; i < 26; i++)
            {
                NUM_K[i].number = new BigInteger(NUM_K[i - 1].number + "000");
            }

            // BuildNumber reads the previous array's last number, so these calls must stay in this
            // order after NUM_K is filled. The last call leaves OZ at 10^1248.
            BuildNumber("L", NUM_L, NUM_K);
            BuildNumber("M", NUM_M, NUM_L);
            BuildNumber("N", NUM_N, NUM_M);
            BuildNumber("O", NUM_O, NUM_N);
        }
    }

    /// <summary>
    /// Fills one two-letter tier. It writes each tail as head plus a capital letter, then sets the
    /// numbers by repeated multiplication by 1000, starting one step above beforeBigNum's last
    /// entry. Both arrays need at least 26 elements, and beforeBigNum must already be filled.
    /// </summary>
    void BuildNumber(string head, BIG_NUM[] targetBigNum, BIG_NUM[] beforeBigNum)
    {
        for (int i = 0; i < 26; i++)
        {
            char a = Alphabet[i];
            // With head "M" this gives tails MA, MB and so on up to MZ, each letter taken from the
            // Alphabet string by index.
            targetBigNum[i].tail = string.Format("{0}{1}", head, a);
        }

        // Multiplying by 1000 gives the same result as appending "000" in Awake: from KZ at
        // 10^936, LA becomes 10^939.
        targetBigNum[0].number = beforeBigNum[25].number * 1000;

        //LB
        for (int i = 1; i < 26; i++)
        {
            // For the L call this leaves LZ at 10^1014, which the M call then builds on.
            targetBigNum[i].number = targetBigNum[i - 1].number * 1000;
        }
    }

    /// <summary>
    /// Formats num against one two-letter tier. When num reaches the first threshold, it finds the
    /// largest entry not above num, writes head_string, the scaled value and that entry's tail into
    /// txter, and returns true. When num is below targetBigNum[0] it returns false and leaves txter
    /// alone, so Changer can move on to the next smaller tier.
    /// </summary>
    bool CheckNumber(string head_string, BigInteger num, Text txter, BIG_NUM[] targetBigNum)
    {
        if (num >= targetBigNum[0].number)
        {
            // Scanning from index 25 down makes the first hit the largest threshold that num
            // reaches. Since num has already passed index 0, the loop always stops by then.
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= targetBigNum[i].number)          //找出比目標數字大的數字
                {
                    // Dividing by a tenth of the threshold leaves a whole number from 10 to 9999
                    // for values below the next tier. For example, 4.56×10^942 against LB at
                    // 10^942 is divided by 10^941, giving 45, with the remainder dropped.
                    num /= (targetBigNum[i].number / 10);   //顯示一位小數
                    num_string = num + string.Empty;

                    // The quotient's decimal digits are read back as a float; below the top tier
                    // they are at most four digits, which a float holds exactly.
                    result_num = float.Parse(num_string);
                    // Moves the decimal point one place, so 45 becomes about 4.5; the N1 format
                    // below rounds away the float error.
                    result_num *= 0.1f;     //小數點位置

                    num_name = targetBigNum[i].tail;

                    // head_string and the tail become part of the format string, so a brace in
                    // either is read as a format item. {0:N1} prints one decimal with the current
                    // culture's separators, giving "4.5LB" after the prefix in the example above.
                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);
                    
                    return true;
                }
            }
        }

        // Reached only when num is below this tier's first threshold.
        return false;
    }

    /// <summary>
    /// Writes head_string followed by num in short form into txter. Tiers are tried from OA down to
    /// A, so each branch runs only when num is below every larger tier. The suffix comes from the
    /// largest threshold num reaches, and the number shown is cut off, not rounded, to one decimal.
    /// Values under 1000 are printed as they are.
    /// </summary>
    public void Changer(string head_string, BigInteger num, Text txter)
    {
        //num為巨大數字

        //OA
        bool result = CheckNumber(head_string, num, txter, NUM_O);
        // Returning on the first hit matters: the smaller tiers tested later would also accept a
        // larger num and overwrite the text with a smaller suffix. A num at or above 10^1251 still
        // ends in OZ, because no larger tier exists, and the figure then reaches 1000.0 or more.
        if (result == true)
            return;

        //NA
        result = CheckNumber(head_string, num, txter, NUM_N);
        // Reached only when num is below OA at 10^1173, so NUM_N's scan covers NA at 10^1095 up to
        // that point.
        if (result == true)
            return;

        //MA
        result = CheckNumber(head_string, num, txter, NUM_M);
        // Reached for num below NA at 10^1095; NUM_M covers MA at 10^1017 up to that point.
        if (result == true)
            return;

        //LA
        result = CheckNumber(head_string, num, txter, NUM_L);
        // From here on num is below LA at 10^939. The K to C blocks below repeat CheckNumber's
        // steps inline, each for its own array.
        if (result == true)
            return;

        //KA
        if (num >= NUM_K[0].number)
        {
            // Same largest-first scan as in CheckNumber, covering KA at 10^861 to KZ at 10^936.
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_K[i].number)     //找出比目標數字大的數字
                {
                    // Example: num = 3×10^870 reaches NUM_K[3] at 10^870, divides by 10^869 to 30,
                    // and shows 3.0 with that element's tail.
                    num /= (NUM_K[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_K[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //JA
        if (num >= NUM_J[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_J[i].number)     //找出比目標數字大的數字
                {
                    // Example: 7.25×10^800 is below NUM_J[6] at 10^801, so the scan stops at
                    // NUM_J[5] at 10^798. Dividing by 10^797 gives 725, shown as 72.5 with that
                    // tail.
                    num /= (NUM_J[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_J[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //IA
        if (num >= NUM_I[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_I[i].number)     //找出比目標數字大的數字
                {
                    num /= (NUM_I[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_I[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //HA
        if (num >= NUM_H[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_H[i].number)     //找出比目標數字大的數字
                {
                    // Top of a range: 9.99×10^704 is just below IA, so it lands on NUM_H[25] at
                    // 10^702 and divides by 10^701 to 9990, shown as 999.0 with the HZ entry's
                    // tail.
                    num /= (NUM_H[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_H[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //GA
        if (num >= NUM_G[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_G[i].number)     //找出比目標數字大的數字
                {
                    // Exactly 10^549 hits NUM_G[0] and divides to 10, shown as 1.0 with that
                    // entry's tail.
                    num /= (NUM_G[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_G[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //FA
        if (num >= NUM_F[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_F[i].number)     //找出比目標數字大的數字
                {
                    // The F scan covers 10^471 up to just below GA at 10^549.
                    num /= (NUM_F[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_F[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //EA
        if (num >= NUM_E[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_E[i].number)     //找出比目標數字大的數字
                {
                    // EA is 10^393 and EZ 10^468.
                    num /= (NUM_E[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_E[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //DA
        if (num >= NUM_D[0].number)
        {
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_D[i].number)     //找出比目標數字大的數字
                {
                    // Exactly 10^315 stops at NUM_D[0] and divides by 10^314 to 10, shown as 1.0.
                    num /= (NUM_D[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_D[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //CA
        if (num >= NUM_C[0].number)
        {
            // Values from CA at 10^237 up to below DA are the last ones handled through the
            // arrays; smaller values use the fixed fields below.
            for (int i = 25; i >= 0; i--)       //比大小
            {
                if (num >= NUM_C[i].number)     //找出比目標數字大的數字
                {
                    // Example: 5×10^240 stops at NUM_C[1] at 10^240, divides by 10^239 to 50, and
                    // shows 5.0 with that tail.
                    num /= (NUM_C[i].number / 10);  //顯示一位小數
                    num_string = num + string.Empty;

                    result_num = float.Parse(num_string);
                    result_num *= 0.1f;     //小數點位置

                    num_name = NUM_C[i].tail;

                    txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                    return;
                }
            }
        }

        //BA
        if (num >= num_ba)
        {
            // Inside this block num lies between BA at 10^159 and just under CA at 10^237. The
            // else-if chain tests BZ first and goes down to BA, so the largest threshold reached
            // wins.
            if (num >= num_bz)
            {
                // BZ covers 10^234 up to below 10^237: 1.5×10^236 divided by 10^233 gives 1500,
                // shown as 150.0BZ.
                num /= (num_bz / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BZ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }
            else if (num >= num_by)
            {
                num /= (num_by / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BY";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bx)
            {
                num /= (num_bx / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BX";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bw)
            {
                num /= (num_bw / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BW";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bv)
            {
                num /= (num_bv / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BV";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bu)
            {
                num /= (num_bu / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BU";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bt)
            {
                num /= (num_bt / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BT";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bs)
            {
                num /= (num_bs / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BS";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_br)
            {
                num /= (num_br / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BR";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bq)
            {
                num /= (num_bq / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BQ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bp)
            {
                num /= (num_bp / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BP";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bo)
            {
                num /= (num_bo / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BO";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bn)
            {
                num /= (num_bn / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BN";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bm)
            {
                num /= (num_bm / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BM";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bl)
            {
                num /= (num_bl / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BL";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bk)
            {
                num /= (num_bk / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BK";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bj)
            {
                num /= (num_bj / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BJ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bi)
            {
                num /= (num_bi / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BI";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bh)
            {
                num /= (num_bh / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BH";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bg)
            {
                num /= (num_bg / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BG";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bf)
            {
                num /= (num_bf / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BF";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_be)
            {
                num /= (num_be / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BE";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bd)
            {
                num /= (num_bd / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BD";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bc)
            {
                num /= (num_bc / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BC";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_bb)
            {
                num /= (num_bb / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BB";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ba)
            {
                // This last else-if always matches here because the enclosing check has already
                // passed num_ba: 10^159 gives 10, shown as 1.0BA.
                num /= (num_ba / 10);              //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;     //小數點位置

                num_name = "BA";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }
        }

        //AA
        if (num >= num_aa)
        {
            // Handles values from AA at 10^81 up to below BA at 10^159; as above, the chain runs
            // from AZ down.
            if (num >= num_az)
            {
                // AZ example: 2×10^157 divided by 10^155 gives 200, shown as 20.0AZ.
                num /= (num_az / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AZ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ay)
            {
                num /= (num_ay / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AY";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ax)
            {
                num /= (num_ax / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AX";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_aw)
            {
                num /= (num_aw / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AW";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_av)
            {
                num /= (num_av / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AV";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_au)
            {
                num /= (num_au / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AU";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_at)
            {
                num /= (num_at / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AT";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_as)
            {
                num /= (num_as / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AS";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ar)
            {
                num /= (num_ar / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AR";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_aq)
            {
                num /= (num_aq / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AQ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ap)
            {
                num /= (num_ap / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AP";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ao)
            {
                num /= (num_ao / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AO";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_an)
            {
                num /= (num_an / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AN";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_am)
            {
                num /= (num_am / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AM";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_al)
            {
                num /= (num_al / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AL";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ak)
            {
                num /= (num_ak / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AK";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_aj)
            {
                num /= (num_aj / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AJ";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ai)
            {
                num /= (num_ai / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AI";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ah)
            {
                num /= (num_ah / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AH";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ag)
            {
                num /= (num_ag / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AG";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_af)
            {
                num /= (num_af / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AF";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ae)
            {
                num /= (num_ae / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AE";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ad)
            {
                num /= (num_ad / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AD";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ac)
            {
                num /= (num_ac / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AC";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_ab)
            {
                num /= (num_ab / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AB";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }

            else if (num >= num_aa)
            {
                // Always matches inside this block and covers 10^81 up to below AB at 10^84.
                num /= (num_aa / 10);               //顯示一位小數
                num_string = num + string.Empty;

                result_num = float.Parse(num_string);
                result_num *= 0.1f;                 //小數點位置

                num_name = "AA";

                txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

                return;
            }
        }

        //Z
        if (num >= num_z)
        {
            // From here each single-letter tier is a separate if that returns, in descending order
            // from Z at 10^78, so the first one num reaches decides the suffix.
            num /= (num_z / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            // These single-letter suffixes are separate from the two-letter tiers that share a
            // first letter: K here is 10^33, while KA in NUM_K is 10^861.
            num_name = "Z";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //Y
        if (num >= num_y)
        {
            num /= (num_y / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "Y";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //X
        if (num >= num_x)
        {
            num /= (num_x / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "X";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //W
        if (num >= num_w)
        {
            num /= (num_w / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "W";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //V
        if (num >= num_v)
        {
            num /= (num_v / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "V";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //U
        if (num >= num_u)
        {
            num /= (num_u / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "U";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //T
        if (num >= num_t)
        {
            num /= (num_t / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "T";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //S
        if (num >= num_s)
        {
            num /= (num_s / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "S";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //R
        if (num >= num_r)
        {
            num /= (num_r / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "R";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //Q
        if (num >= num_q)
        {
            num /= (num_q / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "Q";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //P
        if (num >= num_p)
        {
            num /= (num_p / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "P";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //O
        if (num >= num_o)
        {
            // O is 10^45, so 6.02×10^46 divides by 10^44 to 602 and shows 60.2O.
            num /= (num_o / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "O";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //N
        if (num >= num_n)
        {
            num /= (num_n / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "N";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //M
        if (num >= num_m)
        {
            num /= (num_m / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "M";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //L
        if (num >= num_l)
        {
            num /= (num_l / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "L";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //K
        if (num >= num_k)
        {
            num /= (num_k / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "K";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //J
        if (num >= num_j)
        {
            num /= (num_j / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "J";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //I
        if (num >= num_i)
        {
            num /= (num_i / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "I";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //H
        if (num >= num_h)
        {
            num /= (num_h / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "H";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //G
        if (num >= num_g)
        {
            num /= (num_g / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "G";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //F
        if (num >= num_f)
        {
            num /= (num_f / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "F";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //E
        if (num >= num_e)
        {
            num /= (num_e / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "E";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //D
        if (num >= num_d)
        {
            // Exactly 10^12 divides by 10^11 to 10 and shows 1.0D.
            num /= (num_d / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "D";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //C
        if (num >= num_c)
        {
            // 987,654,321,000 is at least 10^9 and below D, so it divides by 10^8 to 9876 and
            // shows 987.6C.
            num /= (num_c / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "C";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //B
        if (num >= num_b)
        {
            // 1,234,567 divides by 100,000 to 12 and shows 1.2B; 1,299,999 also gives 12, since
            // the division drops the remainder.
            num /= (num_b / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "B";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        //A
        if (num >= num_a)
        {
            // 12,345 divides by 100 to 123 and shows 12.3A; 1000 itself gives 10, shown as 1.0A.
            num /= (num_a / 10);               //顯示一位小數
            num_string = num + string.Empty;

            result_num = float.Parse(num_string);
            result_num *= 0.1f;                 //小數點位置

            num_name = "A";

            txter.text = string.Format(head_string + "{0:N1}" + num_name, result_num);

            return;
        }

        // Every value below 1000 ends here, including zero and negative values, because each
        // earlier test is a >= comparison against a positive threshold.
        if (num < num_a)
        {
            // The plain {0} prints the integer with no decimal and no suffix, so 999 stays "999".
            txter.text = string.Format(head_string + "{0}", num);

            return;
        }
    }

    /// <summary>
    /// 百分比計算1
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="persent">百分比</param>
    public void Persent_Counter(BigInteger num, int persent)
    {
        // The share is num*persent/100, worked out with integer division. For example, persent 25
        // gives num/4 and persent 30 gives 30% of num.
        if (persent <= 100 && persent > 0)
        {
            // Multiplying before dividing keeps small results: num 7 at 50 gives 350/100 = 3,
            // where dividing first would give 0.
            persent_result = num * persent / 100;
        }
        else if (persent <= 0)
        {
            // Zero or negative persent returns early and leaves persent_result at whatever an
            // earlier call stored.
            return;
        }
        else
        {
            // Above 100, the result is num*persent/100 with integer division. For example, 150
            // gives one and a half times num.
            persent_result = num * persent / 100;
        }
    }

    /// <summary>
    /// 百分比計算2
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="amount">百分比</param>
    /// <param name="lv">乘等級常數</param>
    public void Percent_Counter(BigInteger num, int amount, int lv)
    {
        // The share is num*amount/100 with integer division. For example, amount 5 gives num/20.
        percent_answer = num * amount / 100;
        // lv scales the share after it has been cut off: num 30 with amount 5 gives 150/100 = 1,
        // and lv 3 then yields 3, not the 4 that multiplying first would give.
        percent_answer *= lv;        //觸發時等次積+
    }

    /// <summary>
    /// 百分比計算3
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="amount">百分比</param>
    /// <param name="repeat">一般常數</param>
    public void Percent_Counter_v3(BigInteger num, int amount, ulong repeat)
    {
        // Works out the share the same way as Percent_Counter.
        percent_answer = num * amount / 100;
        // Example: num 1000, amount 20 and repeat 3 give 200, then 600. A repeat of 0 sets
        // percent_answer to zero.
        percent_answer *= repeat;        //固定值+
    }

    /// <summary>
    /// 百分比計算4
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="amount">百分比</param>
    /// <param name="repeat">一般常數</param>
    public void Percent_Counter_v4(BigInteger num, int amount, BigInteger repeat)
    {
        // Same share as the v3 variant, but repeat is a BigInteger, so the multiplier itself can
        // go beyond the ulong range.
        percent_answer = num * amount / 100;
        percent_answer *= repeat;        //固定值+
    }

    /// <summary>
    /// 百分比計算5
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="repeat">固定值+</param>
    public void Percent_Counter_v5(BigInteger num, BigInteger repeat)
    {
        // A repeat of zero or less skips the whole calculation and leaves percent_answer and
        // v5_amount as earlier calls left them.
        if (repeat > 0)
        {
            //觸發時的百分比
            if (repeat % 10 == 0)
            {
                // A multiple of 10, such as 20 or 30, makes the step below take num/10.
                v5_amount = 10;
            }
            else
            {
                // Any other positive repeat, such as 7, makes the step below take num/100.
                v5_amount = 1;
            }

            // 100 / v5_amount is 10 or 100, and the remainder is dropped before repeat is applied.
            // For num 5000, repeat 20 gives 500 and then 10000, and repeat 7 gives 50 and then
            // 350. A num below 100 with repeat 7 gives 0.
            percent_answer = num / (100 / v5_amount);
            percent_answer *= repeat;        //固定值+
        }
    }

    public void Random_Number_Counter()
    {
    }
                    
    /// <summary>
    /// 百分比計算6
    /// </summary>
    /// <param name="num">計算對象</param>
    /// <param name="amount">百分比</param>
    /// <param name="repeat">一般常數</param>
    public BigInteger BigIntPercent(BigInteger num, int amount, BigInteger repeat)
    {
        // This also overwrites the shared percent_answer field with the share before it is
        // multiplied by repeat.
        percent_answer = num * amount / 100;

        // Example: num 200, amount 15 and repeat 3 return 90, while percent_answer holds 30.
        return percent_answer * repeat;        //固定值+
    }

    /// <summary>
    /// 乘法倍數計算：若乘法值非1
    /// </summary>
    /// <param name="base_num">基礎數值</param>
    /// <param name="repeat_times">重複次數</param>
    /// <param name="result">輸出值</param>
    public void Multy_Times_Num(BigInteger base_num, int repeat_times, ref BigInteger result)
    {
        // Adds base_num squared once per repetition, so result ends as repeat_times × base_num².
        // For base 3 with 4 repeats this is 9+9+9+9 = 36, and the loop takes repeat_times steps.
        BigInteger new_result = new BigInteger("0");

        // A repeat_times of zero or less skips the loop, so result becomes 0.
        for (int i = 0; i < repeat_times; i++)
        {
            new_result += (base_num * base_num);
        }

        // The incoming value of result is ignored and replaced, so the caller gets only the new
        // sum.
        result = new_result;
    }
}
