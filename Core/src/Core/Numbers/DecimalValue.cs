/*
 * Holds a double tagged with an angle unit and implements the calculator's arithmetic, bitwise and
 * display rules for it. When the operand is a FractionValue and this value is whole, arithmetic is
 * handed to a fraction built from this value, so exact fractions survive. Otherwise the double
 * result is truncated whenever the global base mode is not decimal. ToString reads the same global
 * CalcState to choose base-n text or a decimal string rounded to the display's digit limit.
 */
using System;
using Core.Converters;
using Core.Enums;
using System.Text.RegularExpressions;

namespace Core.Numbers
{
	public class DecimalValue : IValue
    {
        public Enums.NumberTypes NumberType { get { return NumberTypes.Decimal; } }
        public double Value { get; set; }

        public Angles Angle { get; private set; }

        public bool IsMinus { get { return Value < 0; } }

        public bool HasMinute { get; set; }

        public static DecimalValue DefaultValue = new DecimalValue(Angles.Degree) { Value = 0 };

        public bool InExponent
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the angle unit from the current CalcState mode through Clear; any other mode
        /// throws NotImplementedException.
        /// </summary>
        public DecimalValue()
        {
            Clear();
        }

        /// <summary>
        /// Value stays 0 and HasMinute false from field defaults, without consulting CalcState.
        /// </summary>
        public DecimalValue(Core.Enums.Angles angle)
        {
            this.Angle = angle;
        }

        public IValue Clone()
        {
            return new DecimalValue(Angle)
            {
                Value = this.Value,
                HasMinute = HasMinute,
            };
        }

        public void SignChange()
        {
            this.Value = -this.Value;
        }

        public int KakkoLevel
        {
            get;
            set;
        }

        public void Clear()
        {
            Value = 0;
            HasMinute = false;

            switch (CalcState.Angle)
            {
                case ModeAngles.Degree:
                    Angle = Angles.Degree;
                    break;
                case ModeAngles.Radian:
                    Angle = Angles.Radian;
                    break;
                case ModeAngles.Grade:
                    Angle = Angles.Grade;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// True when the value survives a round trip through int: 3.0 does, 3.5 does not.
        /// </summary>
        bool IsInteger { get { return ((double)(int)Value).Equals(Value); } }

        FractionValue ToFraction()
        {
            return new FractionValue(this.Angle)
            {
                Numerator = (int)this.Value,
                Denominator = 1,
            };
        }

        public IValue Add(IValue val)
        {
            // Only a whole number becomes a fraction, since ToFraction casts Value to int and
            // would drop any fractional part.
            if (val is FractionValue && IsInteger)
            {
                return ToFraction().Add(val);
            }
            var ret = this.Value + val.Value;

            return new DecimalValue(Angle)
            {
                Value = Normalize(ret),
            };
        }

        public IValue Subtract(IValue val)
        {
            if (val is FractionValue && IsInteger)
            {
                return ToFraction().Subtract(val);
            }

            var ret = this.Value - val.Value;

            return new DecimalValue(Angle)
            {
                Value = Normalize(ret),
            };
        }

        public IValue Multiply(IValue val)
        {
            if (val is FractionValue && IsInteger)
            {
                return ToFraction().Multiply(val);
            }

            var ret = this.Value * val.Value;

            return new DecimalValue(Angle)
            {
                Value = Normalize(ret),
            };
        }

        public IValue Divide(IValue val)
        {
            if (val is FractionValue && IsInteger)
            {
                return ToFraction().Divide(val);
            }

            // Dividing 7 by 2 gives 3.5, which Normalize turns into 3 in binary, octal or hex
            // mode; the result keeps this value's angle unit.
            var ret = this.Value / val.Value;

            return new DecimalValue(Angle)
            {
                Value = Normalize(ret),
            };
        }

        public IValue And(IValue val)
        {
            // 符号付きで演算する
            long val1 = (long)this.Value;
            long val2 = (long)val.Value;

            // Both casts truncate toward zero, so 5.9 AND 3 is 5 & 3 = 1; the result takes the
            // argument's angle unit, not this one's.
            var calc = val1 & val2;

            return new DecimalValue(val.Angle)
            {
                Value = calc,
            };
        }

        public IValue Or(IValue val)
        {
            // 符号付きで演算する
            long val1 = (long)this.Value;
            long val2 = (long)val.Value;

            var calc = val1 | val2;

            // 15桁以上になると挙動がおかしくなる
            return new DecimalValue(val.Angle)
            {
                Value = calc,
            };
        }

        public IValue Xor(IValue val)
        {
            // 符号付きで演算する
            long val1 = (long)this.Value;
            long val2 = (long)val.Value;

            var calc = val1 ^ val2;

            // 15桁以上になると挙動がおかしくなる
            return new DecimalValue(val.Angle)
            {
                Value = calc,
            };
        }

        public IValue XPowerY(IValue val)
        {
            var r = System.Math.Pow(this.Value, val.Value);

            // Unlike the other operators, this result takes its angle unit from CalcState through
            // the parameterless constructor.
            return new DecimalValue
            {
                Value = Normalize(r),
            };
        }

        public override string ToString()
        {
            // In base-n modes the value is truncated to long and checked against BitConv's limits,
            // which throw LimitOverException when exceeded. It is then written by
            // Convert.ToString, which shows negatives as 64-bit two's complement.
            var value = (long)Value;

            switch (CalcState.BaseNumber)
            {
                case ModeBaseNumbers.Binary:
                    BitConv.CheckRangeBinary(value);
                    return Convert.ToString(value, 2);

                case ModeBaseNumbers.Octal:
                    BitConv.CheckRangeOctal(value);
                    return Convert.ToString(value, 8);

                case ModeBaseNumbers.Hexadecimal:
                    BitConv.CheckRangeHexadecimal(value);
                    return Convert.ToString(value, 16);
            }

            string str = this.Value.ToString(CalcState.DefaultCulture);

            if (str.Contains("E"))
                return str;

            string[] splits = str.Split('.');

            if (splits.Length == 1)        // 整数の場合
                return splits[0];

            // left counts integer digits without the minus sign. right counts fraction digits,
            // skipping leading zeros when the integer part is 0 so that they do not use up the
            // digit budget.
            int left = splits[0].Length - (splits[0].Contains("-") ? 1 : 0);
            int fractionLength = splits[1].Length;
            int right = splits[0].TrimStart('-') == "0" ? Regex.Replace(splits[1], @"^0*", "").Length : fractionLength;
            int diff = fractionLength - right;

            if (left + right <= CalcState.MaxDigit)     // 10桁直下の場合
                return str;

            // With MaxDigit 10, 3.14159265358979 has left 1 and right 14, so maxLen is 9 and the
            // text becomes 3.141592654.
            int maxLen = CalcState.MaxDigit - left + diff;

            maxLen += (splits[0].TrimStart('-') == "0" ? 1 : 0);      // C#は最初の0がカウントに入る模様

            if (maxLen < 0)
                maxLen = 0;

            return Math.Round(this.Value, maxLen)
                .ToString(CalcState.DefaultCulture);
        }

        double Normalize(double val)
        {
            if (CalcState.BaseNumber == ModeBaseNumbers.Decimal)
                return val;

            // Truncation toward zero keeps base-n results whole: -2.5 becomes -2.
            return Math.Truncate(val);
        }
    }
}
