// Replacement for Keiwando.BigInteger's BigInteger: an immutable whole number of any size, handing
// the work on to System.Numerics.BigInteger. Only the members that src/ calls.
using System;
using System.Globalization;
using Num = System.Numerics.BigInteger;

namespace Keiwando.BigInteger
{
    [Serializable]
    public class BigInteger
    {
        readonly Num value;

        BigInteger(Num value)
        {
            this.value = value;
        }

        /// <summary>
        /// Reads a decimal number with an optional sign; anything else throws FormatException.
        /// </summary>
        public BigInteger(string text)
        {
            value = Num.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public BigInteger(long number)
        {
            value = number;
        }

        public static implicit operator BigInteger(int number)
        {
            return new BigInteger((Num)number);
        }

        public static implicit operator BigInteger(ulong number)
        {
            return new BigInteger((Num)number);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value + b.value);
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value - b.value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value * b.value);
        }

        /// <summary>
        /// Whole-number division, rounding toward zero; a zero divisor throws DivideByZeroException.
        /// </summary>
        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value / b.value);
        }

        public static BigInteger operator %(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.value % b.value);
        }

        public static BigInteger operator ++(BigInteger a)
        {
            return new BigInteger(a.value + 1);
        }

        public static bool operator ==(BigInteger a, BigInteger b)
        {
            // A null BigInteger equals only null, as for any reference.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }
            return a.value == b.value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.value < b.value;
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.value > b.value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.value <= b.value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.value >= b.value;
        }

        public static BigInteger RightShift(BigInteger a, int shift)
        {
            return new BigInteger(a.value >> shift);
        }

        // The To* conversions throw OverflowException when the value does not fit.
        public static int ToInt32(BigInteger a)
        {
            return (int)a.value;
        }

        public static long ToInt64(BigInteger a)
        {
            return (long)a.value;
        }

        public static ulong ToUInt64(BigInteger a)
        {
            return (ulong)a.value;
        }

        /// <summary>
        /// Number of bits of the magnitude: 0 for 0, 1 for 1, 41 for 2^40.
        /// </summary>
        public int GetBitSize()
        {
            return (int)Num.Abs(value).GetBitLength();
        }

        /// <summary>
        /// The leading part of the short display: the first four decimal digits (fewer for smaller
        /// numbers), with the sign.
        /// </summary>
        public string ToLhamedString()
        {
            string digits = Num.Abs(value).ToString(CultureInfo.InvariantCulture);
            string head = digits.Length > 4 ? digits.Substring(0, 4) : digits;
            return value.Sign < 0 ? "-" + head : head;
        }

        /// <summary>
        /// The second part of the short display: the count of decimal digits, which gives the
        /// unit letter and where the dot goes.
        /// </summary>
        public string ToLhamedString_second()
        {
            return Num.Abs(value).ToString(CultureInfo.InvariantCulture).Length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Upper-case hex digits of the magnitude without leading zeros ("0" for zero), with the sign.
        /// </summary>
        public string ToHexString()
        {
            string hex = Num.Abs(value).ToString("X", CultureInfo.InvariantCulture).TrimStart('0');
            if (hex.Length == 0)
            {
                return "0";
            }
            return value.Sign < 0 ? "-" + hex : hex;
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            return !ReferenceEquals(other, null) && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}
