/*
 * Converts between doubles and binary, octal or hexadecimal text in fixed-width two's complement:
 * 10 binary digits, 10 octal digits (30 bits) and 8 hex digits (32 bits). The To methods check the
 * range first. For negative values they build the complement bit string and regroup it into 3- or
 * 4-bit digits through the lookup tables. The From methods treat a full-width string whose top
 * digit has its high bit set as negative, take its two's complement and negate the parsed
 * magnitude. Positive results are written without leading zeros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Core.Numbers;

namespace Core.Converters
{
    public static class BitConv
    {
        const int SIGNIFICANT_FIGURES = 10;
        const int SIGNIFICANT_FIGURES_HEX = 8;

        /// <summary>
        /// 2進数の最小値
        /// </summary>
        const double BIN_MIN_LIMIT = -((1 << (SIGNIFICANT_FIGURES - 1)) - 1);

        /// <summary>
        /// 2進数の最大値
        /// </summary>
        const double BIN_MAX_LIMIT = (1 << (SIGNIFICANT_FIGURES - 1)) - 1;

        /// <summary>
        /// 8進数の最小値
        /// </summary>
        const double OCT_MIN_LIMIT = -536870911d;

        /// <summary>
        /// 8進数の最大値
        /// </summary>
        const double OCT_MAX_LIMIT = 536870911d;

        /// <summary>
        /// 16進数の最小値
        /// </summary>
        const double HEX_MIN_LIMIT = -2147483647d;

        /// <summary>
        /// 16進数の最大値
        /// </summary>
        const double HEX_MAX_LIMIT = 2147483647d;

        /// <summary>
        /// First octal digits whose top bit is set; on a 10-digit string they mark a negative
        /// value.
        /// </summary>
        static readonly Lazy<HashSet<char>> OctNegativeDigitsSet = new Lazy<HashSet<char>>(() =>
        {
            var set = new HashSet<char>();
            set.Add('4');
            set.Add('5');
            set.Add('6');
            set.Add('7');
            return set;
        });

        /// <summary>
        /// First hex digits, in either case, whose top bit is set; on an 8-digit string they mark a
        /// negative value.
        /// </summary>
        static readonly Lazy<HashSet<char>> HexNegativeDigitsSet = new Lazy<HashSet<char>>(() =>
        {
            var set = new HashSet<char>();

            set.Add('8');
            set.Add('9');
            set.Add('a');
            set.Add('b');
            set.Add('c');
            set.Add('d');
            set.Add('e');
            set.Add('f');

            set.Add('A');
            set.Add('B');
            set.Add('C');
            set.Add('D');
            set.Add('E');
            set.Add('F');

            return set;
        });

        /// <summary>
        /// Maps each 3-bit and 4-bit group to its digit value; both widths share one table because
        /// their keys differ in length.
        /// </summary>
        static readonly Lazy<Dictionary<string, int>> BitDic = new Lazy<Dictionary<string, int>>(() =>
        {
            var doc = new Dictionary<string, int>(24);
            doc.Add("000", 0);
            doc.Add("001", 1);
            doc.Add("010", 2);
            doc.Add("011", 3);
            doc.Add("100", 4);
            doc.Add("101", 5);
            doc.Add("110", 6);
            doc.Add("111", 7);
            doc.Add("0000", 0);
            doc.Add("0001", 1);
            doc.Add("0010", 2);
            doc.Add("0011", 3);
            doc.Add("0100", 4);
            doc.Add("0101", 5);
            doc.Add("0110", 6);
            doc.Add("0111", 7);
            doc.Add("1000", 8);
            doc.Add("1001", 9);
            doc.Add("1010", 10);
            doc.Add("1011", 11);
            doc.Add("1100", 12);
            doc.Add("1101", 13);
            doc.Add("1110", 14);
            doc.Add("1111", 15);

            return doc;
        });

        static readonly Lazy<Dictionary<char, string>> OctToBitDict = new Lazy<Dictionary<char, string>>(() =>
        {
            var doc = new Dictionary<char, string>(8);
            doc.Add('0', "000");
            doc.Add('1', "001");
            doc.Add('2', "010");
            doc.Add('3', "011");
            doc.Add('4', "100");
            doc.Add('5', "101");
            doc.Add('6', "110");
            doc.Add('7', "111");

            return doc;
        });

        static readonly Lazy<Dictionary<char, string>> HexToBitDict = new Lazy<Dictionary<char, string>>(()=>
        {
            var doc = new Dictionary<char, string>(16);
            doc.Add('0', "0000");
            doc.Add('1', "0001");
            doc.Add('2', "0010");
            doc.Add('3', "0011");
            doc.Add('4', "0100");
            doc.Add('5', "0101");
            doc.Add('6', "0110");
            doc.Add('7', "0111");
            doc.Add('8', "1000");
            doc.Add('9', "1001");
            doc.Add('a', "1010");
            doc.Add('b', "1011");
            doc.Add('c', "1100");
            doc.Add('d', "1101");
            doc.Add('e', "1110");
            doc.Add('f', "1111");

            return doc;
        });

        public static double FromBinary(string val)
        {
            if (string.IsNullOrEmpty(val))
                val = "0";

            // Only a full 10-digit string with a leading 1 is negative: "1111111101" complements
            // to "11" and returns -3. Shorter strings are read as positive.
            if (val.Length == SIGNIFICANT_FIGURES && val[0] == '1')
                return -Convert.ToInt64(ToComplement(val, 2), 2);

            return Convert.ToInt64(val, 2);
        }

        public static double FromOctal(string val)
        {
            if (string.IsNullOrEmpty(val))
                val = "0";

            // The octal text is expanded to 30 bits and complemented in binary, so "7777777777"
            // becomes "1" and returns -1.
            if (val.Length == SIGNIFICANT_FIGURES && OctNegativeDigitsSet.Value.Contains(val[0]))
                return -Convert.ToInt64(ToComplement(OctToBinary(val), 8), 2);

            return Convert.ToInt64(val, 8);
        }

        public static double FromHexa(string val)
        {
            if (string.IsNullOrEmpty(val))
                val = "0";

            if (val.Length == SIGNIFICANT_FIGURES_HEX && HexNegativeDigitsSet.Value.Contains(val[0]))
                return -Convert.ToInt64(ToComplement(HexToBinary(val), 16), 2);

            return Convert.ToInt64(val, 16);
        }

        public static string ToBinary(double val)
        {
            CheckRange(val, BIN_MIN_LIMIT, BIN_MAX_LIMIT);

            return ToBinary(val, SIGNIFICANT_FIGURES);
        }

        public static string ToOctal(double val)
        {
            CheckRange(val, OCT_MIN_LIMIT, OCT_MAX_LIMIT);

            return ToOctalHexa(val, 8);
        }

        public static string ToHexa(double val)
        {
            CheckRange(val, HEX_MIN_LIMIT, HEX_MAX_LIMIT);

            return ToOctalHexa(val, 16);
        }

        static void CheckRange(double val, double minLimit, double maxLimit)
        {
            if (val < minLimit || maxLimit < val)
            {
                // Both bounds are inclusive; the message carries the rejected value.
                throw new LimitOverException(val.ToString());
            }
        }

        public static void CheckRangeBinary(long val)
        {
            CheckRange(val, BIN_MIN_LIMIT, BIN_MAX_LIMIT);
        }

        public static void CheckRangeOctal(long val)
        {
            CheckRange(val, OCT_MIN_LIMIT, OCT_MAX_LIMIT);
        }

        public static void CheckRangeHexadecimal(long val)
        {
            CheckRange(val, HEX_MIN_LIMIT, HEX_MAX_LIMIT);
        }

        /// <summary>
        /// Keeps the last length characters, or the whole string when it is shorter.
        /// </summary>
        static string Right(string text, int length)
        {
            int pos = text.Length - length;

            if (pos < 0)
                pos = 0;

            return text.Substring(pos, text.Length - pos);
        }

        static string GetComplement(double val, int figure)
        {
            // The cast truncates toward zero, so -2.7 is treated as -2.
            int num = (int)val;

            // Adding 2^(figure+1) to a negative number gives a positive value whose low figure
            // bits are its two's complement. For -3 and 10 figures, 2048 - 3 is 2045, binary
            // 11111111101, and the last ten digits are 1111111101.
            return Right(Convert.ToString((long)Math.Pow(2, figure + 1) + num, 2), figure);
        }

        static string ToBinary(double val, int figure)
        {
            if (val < 0)
                return GetComplement(val, figure);
            else
                return Convert.ToString((int)val, 2);
        }

        /// <summary>
        /// Only negative values take the complement path; positive ones are written by
        /// Convert.ToString without padding.
        /// </summary>
        static string ToOctalHexa(double val, int baseNumber)
        {
            if (val < 0)
                return ToComplement(val, baseNumber);
            else
                return Convert.ToString((int)val, baseNumber);
        }

        /// <summary>
        /// Builds a negative number's digits from a 30-bit (octal) or 32-bit (hex) complement,
        /// turning each 3- or 4-bit slice into one digit. So -1 gives "7777777777" in octal and
        /// "ffffffff" in hex, with lowercase letters.
        /// </summary>
        static string ToComplement(double val, int baseNumber)
        {
            int length = 3;
            int len = SIGNIFICANT_FIGURES;

            if (baseNumber == 16)
            {
                length = 4;
                len = SIGNIFICANT_FIGURES_HEX;
            }

            int totalLength = length * len;

            var sb = new StringBuilder();

            string binNumber = ToBinary(val, totalLength);

            for (int i = 0; i < totalLength; i += length)
            {
                string bin = binNumber.Substring(i, length);

                int num = BitDic.Value[bin];

                sb.Append(Convert.ToString(num, baseNumber));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Computes the two's-complement magnitude of a bit string. After left-padding to the full
        /// width, it scans from the lowest bit, copies bits up to and including the first 1,
        /// inverts every higher bit and strips leading zeros. For binary "1111111111" the first 1
        /// is kept and the nine above it flip, giving "1". For octal and hex the text must already
        /// be expanded to bits.
        /// </summary>
        internal static string ToComplement(string val, int baseNumber)
        {
            int length = 0;
            int len = 0;

            switch (baseNumber)
            {
                case 2:
                    length = 1;
                    len = SIGNIFICANT_FIGURES;
                    break;
                case 8:
                    length = 3;
                    len = SIGNIFICANT_FIGURES;
                    break;
                case 16:
                    length = 4;
                    len = SIGNIFICANT_FIGURES_HEX;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            int totalLength = length * len;

            var chars = val.PadLeft(totalLength, '0').ToCharArray().Reverse();

            var bits = new List<char>(totalLength);

            bool calcFlg = false;

            foreach (var c in chars)
            {
                if (!calcFlg)
                {
                    bits.Add(c);
                    if (c == '1')
                        calcFlg = true;
                }
                else
                {
                    bits.Add(c == '0' ? '1' : '0');
                }
            }

            bits.Reverse();

            return Regex.Replace(new string(bits.ToArray()), @"^0*", "");
        }

        static string OctToBinary(string val)
        {
            var sb = new StringBuilder();

            foreach (var c in val)
            {
                sb.Append(OctToBitDict.Value[c]);
            }

            return sb.ToString();
        }

        static string HexToBinary(string val)
        {
            var sb = new StringBuilder();

            foreach (var c in val)
            {
                // Letters are lowered because the table holds only lowercase keys; a character
                // outside 0-9 and a-f makes the lookup throw KeyNotFoundException.
                sb.Append(HexToBitDict.Value[char.ToLowerInvariant(c)]);
            }

            return sb.ToString();
        }
    }
}
