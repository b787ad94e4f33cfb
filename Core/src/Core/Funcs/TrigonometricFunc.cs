/*
 * Implements the calculator's trigonometric, inverse trigonometric and hyperbolic functions. The
 * forward trigonometric functions convert the operand to radians according to its own angle unit
 * through ToRadian, then call Math. Sine and cosine also round away floating-point noise at 15
 * decimal places. The inverse functions go the other way through RadianToCurrentAngle, so their
 * result is in the operand's unit. The hyperbolic functions use the raw value with no unit
 * conversion, and tangent throws LimitOverException on exact odd multiples of 90 degrees before
 * computing.
 */
using Core.Converters;
using Core.Enums;
using Core.Numbers;
using System;

namespace Core.Funcs
{
    /// <summary>逆算した結果、小数桁数15桁で切り取れば綺麗になる情報をそのまま記録。</summary>  
    public static class TrigonometricFunc
    {
        /// <summary>
        /// Scale factor of 10^15 used by Normalize.
        /// </summary>
        private static long K = 1000000000000000L;

        private static double Normalize(double val)
        {
            // Rounds to 15 decimal places: Math.Sin(Math.PI) is about 1.22e-16, which scales to
            // 0.122 and rounds to exactly 0. Sine and cosine outputs lie in [-1, 1], so val * K
            // stays well within double range.
            return Math.Round(val * K) / K;
        }

        #region 三角関数

        public static IValue Sin(IValue val)
        {
            var value = Normalize(Math.Sin(ToRadian(val)));
            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        public static IValue Cos(IValue val)
        {
            var value = Normalize(Math.Cos(ToRadian(val)));
            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        public static IValue Tan(IValue val)
        {
            // The check has to come first, because Math.Tan near an odd multiple of 90 degrees
            // returns a huge finite number rather than an error.
            Check90(val);
            var value = Math.Tan(ToRadian(val));
            return new DecimalValue(val.Angle)
            {
                Value = value
            };
        }

        private static void Check90(IValue val)
        {
            bool Is90(double d)
            {
                // Dividing |d| by 90 and taking the remainder mod 2 gives 1 for 90, 270, 450 and
                // so on (270 / 90 = 3, and 3 % 2 = 1). double.Epsilon is the smallest positive
                // double, so only an exact remainder of 1 matches.
                return Math.Abs(Math.Abs(d) / 90.0 % 2.0 - 1.0) < double.Epsilon;
            }

            switch (val.Angle)
            {
                case Angles.Degree:
                    if (Is90(val.Value))
                        throw new LimitOverException(); // 90(2n -1)の場合
                    break;
                case Angles.Radian:
                    // Radian and grade inputs are converted to degrees first, so the same test
                    // applies to every unit.
                    if (Is90(AngleConv.RadianToDegree(val.Value)))
                        throw new LimitOverException(); // 90(2n -1)の場合
                    break;
                case Angles.Grade:
                    if (Is90(AngleConv.GradeToDegree(val.Value)))
                        throw new LimitOverException(); // 90(2n -1)の場合
                    break;
                default:
                    throw new InvalidOperationException();
            }

        }

        #endregion
        #region 逆三角関数

        public static IValue ASin(IValue val)
        {
            // Math.Asin returns NaN outside [-1, 1]. The radian result is expressed in the
            // operand's unit, not in the global mode.
            return RadianToCurrentAngle(Math.Asin(val.Value), val.Angle);
        }

        public static IValue ACos(IValue val)
        {
            return RadianToCurrentAngle(Math.Acos(val.Value), val.Angle);
        }

        public static IValue ATan(IValue val)
        {
            return RadianToCurrentAngle(Math.Atan(val.Value), val.Angle);
        }

        #endregion
        #region 双曲線関数

        public static IValue Sinh(IValue val)
        {
            // The hyperbolic functions use the operand as a plain number; its angle unit is only
            // carried into the result.
            var value = Math.Sinh(val.Value);
            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        public static IValue Cosh(IValue val)
        {
            var value = Math.Cosh(val.Value);
            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        public static IValue Tanh(IValue val)
        {
            var value = Math.Tanh(val.Value);
            return new DecimalValue(val.Angle)
            {
                Value = value,
            };
        }

        public static IValue ASinh(IValue val)
        {
            var value = val.Value;
            var result = Math.Log(value + Math.Sqrt(value * value + 1.0));
            return new DecimalValue(val.Angle)
            {
                Value = result
            };
        }

        public static IValue ACosh(IValue val)
        {
            var value = val.Value;
            // acosh(x) = ln(x + sqrt(x² - 1)). Every x below 1 yields NaN, either from the square
            // root or from the logarithm of a negative number, and x = 1 gives ln 1 = 0.
            var result = Math.Log(value + Math.Sqrt(value * value - 1));
            return new DecimalValue(val.Angle)
            {
                Value = result
            };
        }

        public static IValue ATanh(IValue val)
        {
            var value = val.Value;
            // atanh(x) = ½ ln((1 + x) / (1 - x)). At x = 1 the ratio divides by zero and the
            // result is +Infinity, at x = -1 it is ln 0 = -Infinity, and |x| > 1 gives a negative
            // ratio and NaN.
            var result = Math.Log((1 + value) / (1 - value)) / 2.0;
            return new DecimalValue(val.Angle)
            {
                Value = result
            };
        }

        #endregion
        #region 内部処理

        /// <summary>Xをラジアンに変換する処理</summary>
        internal static double ToRadian(IValue val)
        {
            // The operand's own unit decides the conversion, so a value keeps its meaning even if
            // the global mode has since changed.
            switch (val.Angle)
            {
                case Angles.Degree:
                    return AngleConv.DegreeToRadian(val.Value);
                case Angles.Radian:
                    return val.Value;
                case Angles.Grade:
                    return AngleConv.GradeToRadian(val.Value);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>ラジアンを現在の角度単位に変換して返す</summary>
        internal static IValue RadianToCurrentAngle(double val, Angles angle)
        {
            switch (angle)
            {
                case Angles.Degree:
                    return new DecimalValue(angle)
                    {
                        Value = AngleConv.RadianToDegree(val)
                    };
                case Angles.Radian:
                    return new DecimalValue(angle)
                    {
                        Value = val
                    };
                case Angles.Grade:
                    return new DecimalValue(angle)
                    {
                        Value = AngleConv.RadianToGrade(val),
                    };
                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion
    }
}
