/*
 * Implements the calculator's one-argument functions on IValue operands. Most of them read the
 * operand's Value as a double, apply a Math operation and wrap the result in a new DecimalValue
 * that carries the operand's angle unit, leaving the operand itself unchanged. Truncate rounds a
 * DecimalValue for display according to the digit mode and digit count in the global CalcState.
 * The remaining methods convert between decimal, sexagesimal and fraction forms. Depending on the
 * method, an operand of an unsuitable type is returned as is, gives null, or fails its cast.
 */
using Core.Converters;
using Core.Enums;
using Core.Numbers;
using System;
using System.Globalization;

namespace Core.Funcs
{
    public static class FuncUtil
    {
        /// <summary>xの2乗</summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue Power2(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = val.Value * val.Value,
            };
        }

        /// <summary>1/x</summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue Reciprocal(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = 1.0 / val.Value,
            };
        }

        /// <summary>平方根</summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue SquareRoot(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = Math.Sqrt(val.Value),
            };
        }

        /// <summary>立方根</summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue CubeRoot(IValue val)
        {
            // Math.Pow returns NaN for a negative base with a fractional exponent, so the root is
            // taken of the magnitude and the sign is put back afterwards: -8 gives Pow(8, 1/3),
            // which is 2 within rounding, and then -2.
            var value = Math.Pow(Math.Abs(val.Value), 1.0 / 3);
            if (val.Value < 0)
            {
                value *= -1;
            }

            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        /// <summary>常用対数</summary> 
        /// <param name="val"></param>
        public static IValue Log10(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = Math.Log10(val.Value)
            };
        }

        /// <summary>10^x</summary>
        /// <param name="val"></param>
        public static IValue TenPowerX(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = Math.Pow(10, val.Value)
            };
        }

        /// <summary>自然対数</summary>
        /// <param name="val"></param>
        public static IValue Log(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = Math.Log(val.Value)
            };
        }

        /// <summary>e^x</summary>
        /// <param name="val"></param>
        public static IValue EPowerX(IValue val)
        {
            return new DecimalValue(val.Angle)
            {
                Value = Math.Pow(Math.E, val.Value)
            };
        }

        /// <summary>階乗</summary>
        /// <param name="val"></param>
        public static IValue Factorial(IValue val)
        {
            var result = 1.0;
            // Multiplies 2 up to Value, so a non-integer input is effectively floored: 3.7 runs i
            // = 2 and 3 and gives 6. Zero or negative input skips the loop and gives 1. The loop
            // stops once the product overflows to Infinity, so a huge input ends early with
            // Infinity instead of running on.
            for (int i = 2; i <= val.Value && !double.IsInfinity(result); i++)
            {
                result *= i;
            }
            return new DecimalValue(val.Angle)
            {
                Value = result
            };
        }

        public static IValue SignChange(IValue val)
        {
            // Copies the operand first, so the sign is flipped on the copy and the caller's value
            // is left untouched.
            var result = new DecimalValue(val.Angle)
            {
                Value = val.Value,
            };
            result.SignChange();
            return result;
        }

        /// <summary>60進法変換</summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue To60(IValue val)
        {
            // SecondToSixty treats the decimal input as a count of seconds and builds a fresh
            // SixtyValue with this object's angle unit: 3725 gives 1 degree, 2 minutes, 5 seconds.
            var s = new SixtyValue(val.Angle)
            {
                Second = val.Value
            };
            return s.SecondToSixty(val.Value);
        }

        /// <summary>10進法変換</summary>
        /// <param name="val"></param>
        public static IValue To10(IValue val)
        {
            // Casts without a check, so the operand must be a SixtyValue. The result is its total
            // seconds, with the sign included.
            return new DecimalValue(val.Angle)
            {
                Value = ((SixtyValue)val).ToSecond(),
            };
        }

        /// <summary>
        /// Fix,SciのBitを見て桁数を合わせる。
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static IValue Truncate(IValue val)
        {
            // Any digit mode other than Fix or Sci returns the operand unchanged.
            switch (CalcState.Digit)
            {
                case ModeDigits.Fix:
                    return TruncateFix(val);
                case ModeDigits.Sci:
                    return TruncateSci(val);
                default:
                    return val;
            }
        }

        private static IValue TruncateFix(IValue val)
        {
            var vd = val as DecimalValue;
            if (vd is null) return val;

            // Math.Round defaults to rounding a midpoint to the even neighbour, so 1.25 with one
            // display digit gives 1.2. DisplayDigit outside 0 to 15 makes Math.Round throw.
            var rv = Math.Round(vd.Value, CalcState.DisplayDigit);
            return new DecimalValue()
            {
                Value = rv,
            };
        }

        private static IValue TruncateSci(IValue val)
        {
            var vd = val as DecimalValue;
            if (vd is null) return val;

            // Keeps DisplayDigit significant digits by formatting and then parsing back. With
            // DisplayDigit 3 the format is e2, so 12345 becomes 1.23e+004 and parses to 12300.
            var digit = CalcState.DisplayDigit - 1;
            var text = vd.Value.ToString($"e{digit}", CultureInfo.InvariantCulture);
            return new DecimalValue()
            {
                Value = double.Parse(text, CultureInfo.InvariantCulture),
            };
        }

        /// <summary>仮分数</summary>
        /// <param name="val"></param>
        public static IValue ImproperFraction(IValue val)
        {
            if (val is FractionValue)
            {
                // ToKabunsu turns a mixed fraction into improper form, so 2 3/4 comes back as
                // 11/4.
                return ((FractionValue)val).ToKabunsu();
            }
            else
            {
                return null;
            }
        }

        /// <summary>60進法</summary>
        /// <param name="val"></param>
        public static IValue Sixty(IValue val)
        {
            var v = val as DecimalValue;
            if (v is null) return val;

            // Create multiplies by 3600 and splits the result into degrees, minutes and seconds,
            // so 1.5 becomes 1 degree 30 minutes.
            return SixtyValue.Create(v.Value);
        }
    }
}
