// Stand-in for Oyster.Math.IntX (arbitrary-size integer) over System.Numerics.BigInteger: only the members the readers call.
using System;
using System.Globalization;
using System.Numerics;

namespace Oyster.Math
{
    [Serializable]
    public sealed class IntX : IComparable, IComparable<IntX>, IEquatable<IntX>
    {
        private readonly BigInteger m_value;

        public IntX(int p_iValue)
        {
            m_value = p_iValue;
        }

        private IntX(BigInteger p_value)
        {
            m_value = p_value;
        }

        /// <summary>Parses digits in the given base (2 to 16); a leading '-' makes the value negative.</summary>
        public static IntX Parse(string p_strValue, uint p_uiNumberBase)
        {
            if (p_strValue == null)
                throw new ArgumentNullException("p_strValue");
            if (p_uiNumberBase < 2 || p_uiNumberBase > 16)
                throw new ArgumentOutOfRangeException("p_uiNumberBase");
            string strDigits = p_strValue.Trim();
            bool bNegative = strDigits.StartsWith("-");
            if (bNegative || strDigits.StartsWith("+"))
                strDigits = strDigits.Substring(1);
            if (strDigits.Length == 0)
                throw new FormatException("No digits in \"" + p_strValue + "\"");
            BigInteger value = BigInteger.Zero;
            foreach (char c in strDigits)
            {
                int iDigit = c >= '0' && c <= '9' ? c - '0' : char.ToUpperInvariant(c) >= 'A' && char.ToUpperInvariant(c) <= 'F' ? char.ToUpperInvariant(c) - 'A' + 10 : 99;
                if (iDigit >= p_uiNumberBase)
                    throw new FormatException("Invalid digit '" + c + "' for base " + p_uiNumberBase);
                value = value * p_uiNumberBase + iDigit;
            }
            return new IntX(bNegative ? -value : value);
        }

        public static implicit operator IntX(int p_iValue)
        {
            return new IntX(p_iValue);
        }

        public static bool operator >(IntX p_a, IntX p_b) { return Compare(p_a, p_b) > 0; }
        public static bool operator <(IntX p_a, IntX p_b) { return Compare(p_a, p_b) < 0; }
        public static bool operator >=(IntX p_a, IntX p_b) { return Compare(p_a, p_b) >= 0; }
        public static bool operator <=(IntX p_a, IntX p_b) { return Compare(p_a, p_b) <= 0; }
        public static bool operator ==(IntX p_a, IntX p_b) { return Compare(p_a, p_b) == 0; }
        public static bool operator !=(IntX p_a, IntX p_b) { return Compare(p_a, p_b) != 0; }

        private static int Compare(IntX p_a, IntX p_b)
        {
            if (ReferenceEquals(p_a, p_b)) return 0;
            if (ReferenceEquals(p_a, null)) return -1;
            if (ReferenceEquals(p_b, null)) return 1;
            return p_a.m_value.CompareTo(p_b.m_value);
        }

        public int CompareTo(IntX p_other) { return Compare(this, p_other); }

        public int CompareTo(object p_obj)
        {
            if (p_obj is int)
                return Compare(this, (int)p_obj);
            if (p_obj != null && !(p_obj is IntX))
                throw new ArgumentException("Object is not an IntX");
            return Compare(this, (IntX)p_obj);
        }

        public bool Equals(IntX p_other) { return Compare(this, p_other) == 0; }

        public override bool Equals(object p_obj) { return p_obj is IntX && Equals((IntX)p_obj); }

        public override int GetHashCode() { return m_value.GetHashCode(); }

        public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
    }
}
