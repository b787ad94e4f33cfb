/*
 * Represents a mixed fraction as a non-negative integer part, numerator and denominator, plus a
 * separate sign flag, filled from the keys typed by the user through SetInputValue. Arithmetic
 * first turns both operands into improper form through ToKabunsu and combines numerators and
 * denominators as ints. Normalize then reduces the result by the GCD and returns a mixed fraction
 * if it is not whole and fits the limits in IsFraction, otherwise a DecimalValue. An operand that
 * is neither a fraction nor a whole-number decimal makes the operation fall back to decimal
 * arithmetic.
 */
using Core.Converters;
using Core.Enums;
using Core.Registers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Numbers
{
    /// <summary>帯分数クラス</summary>
    public class FractionValue : IValue
    {
        public NumberTypes NumberType => NumberTypes.Fraction;

        public Angles Angle { get; private set; }
        public bool InExponent { get; set; }

        /// <summary>小数で値を返す。</summary>
        public double Value
        {
            get
            {
                if (Denominator == 0) throw new LimitOverException();
                // A zero denominator, as left by Clear, throws instead of giving infinity. For
                // parts 1, 2 and 3 the result is 1 + 2/3 = 1.666…, negated when IsMinus is set.
                return (IntValue + (double)Numerator / Denominator) * (IsMinus ? -1 : 1);
            }
        }

        private int _intValue;
        /// <summary>整数値</summary>
        public int IntValue
        {
            set
            {
                // The |= lets a negative part set the sign while a later positive part cannot
                // clear it. Only SignChange, SetInputValue, Clear or an explicit IsMinus
                // assignment resets it.
                IsMinus |= value < 0;
                _intValue = Math.Abs(value);
            }
            get => _intValue;
        }

        private int _numerator;
        /// <summary>分子</summary>
        public int Numerator
        {
            set
            {
                IsMinus |= value < 0;
                _numerator = Math.Abs(value);
            }
            get => _numerator;
        }

        /// <summary>分母</summary> 
        public int Denominator { get; set; }

        /// <summary>値がマイナス時True</summary>
        public bool IsMinus { get; private set; }

        /// <summary>()のレベル</summary>
        public int KakkoLevel { get; set; }

        /// <summary>
        /// This constructor takes the angle unit from the global CalcState mode through Clear,
        /// whereas the Angles constructor sets only the unit and leaves every part at 0.
        /// </summary>
        public FractionValue() => Clear();

        public IValue Clone()
        {
            return new FractionValue(Angle)
            {
                IntValue = this.IntValue,
                Numerator = this.Numerator,
                Denominator = this.Denominator,
                IsMinus = this.IsMinus,
            };
        }

        public void Clear()
        {
            // Assigning 0 to the parts cannot clear the sign through the setters, so it is reset
            // explicitly.
            IntValue = 0;
            Numerator = 0;
            Denominator = 0;
            IsMinus = false;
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

        public FractionValue(Angles angle)
        {
            Angle = angle;
        }

        public void SetInputValue(List<Keys> list, bool isMinus)
        {
            var keys = new List<Keys>();

            // A simple fraction such as 3△4 has one separator. Prefixing 0△ turns it into 0△3△4,
            // so the split below finds two separators.
            if (list.Count(k => k == Keys.Fraction) == 1)
            {
                // 単分数を帯分数及び仮分数にするための処理
                keys.Add(Keys.Num0);
                keys.Add(Keys.Fraction);
            }
            keys.AddRange(list);

            if (keys.Last() == Keys.Fraction)
            {
                // 末尾が△のときは1を補う。
                keys.Add(Keys.Num1);
            }

            // The list must contain at least one Fraction key; with none, pos stays empty and
            // pos[0] throws.
            List<int> pos = new List<int>();
            for (int i = 0; i < keys.Count; i++) 
            {
                if (keys[i] == Keys.Fraction)
                {
                    pos.Add(i);
                }
            }

            var front = keys.Take(pos[0]);
            var middle = keys.Skip(pos[0] + 1).Take(pos[1] - pos[0]);
            var back = keys.Skip(pos[1]);
            if (!back.Any())
            {
                // 数字が一つも無い場合
                back = new Keys[] { Keys.Num1 };
            }

            // int.Parse throws OverflowException when the digits exceed the int range.
            IntValue = int.Parse(XRegister.Key2Number(front));
            Numerator = int.Parse(XRegister.Key2Number(middle));
            Denominator = int.Parse(XRegister.Key2Number(back));
            // Assigned last, so the caller's sign is final whatever the setters above derived.
            IsMinus = isMinus;
        }

        /// <summary>
        /// 帯分数チェック
        /// </summary>
        /// <param name="val"></param>
        /// <param name="spanVal"></param>
        /// <returns>分数として扱えない場合 True</returns>
        private bool IsNotFraction(IValue val, out FractionValue spanVal)
        {
            // A FractionValue operand comes back in improper form. A DecimalValue with no
            // fractional part becomes n/1: -5.0 becomes 5/1 with the sign flag set by the
            // Numerator setter. Any other decimal or type cannot take part in fraction arithmetic.
            var span = val as FractionValue;
            if (span is null)
            {
                var dVal = val as DecimalValue;
                if (dVal is null)
                {
                    spanVal = null;
                    return true;
                }
                else
                {
                    if (Math.Abs(Math.Floor(dVal.Value) - dVal.Value) < double.Epsilon)
                    {
                        spanVal = new FractionValue
                        {
                            IntValue = 0,
                            Numerator = (int)dVal.Value,
                            Denominator = 1,
                        };
                        return false;
                    }
                    else
                    {
                        spanVal = null;
                        return true;
                    }
                }
            }
            else
            {
                spanVal = span.ToKabunsu();
                return false;
            }
        }

        /// <summary>
        /// 分数なら約分して帯分数に、そうでなければ小数にする。
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public IValue Normalize(FractionValue val)
        {
            // The reduced fraction is returned in mixed form when it fits the display and is not
            // whole, otherwise as a decimal. For example, 4/2 reduces to 2/1, which IsFraction
            // rejects because 2 % 1 == 0, so the result is the DecimalValue 2.
            if (val.Yakubun().IsFraction())
                return val.Yakubun().ToTaibunsu();
            else
                return val.ToDecimalValue();
        }

        public IValue Add(IValue val)
        {
            if (IsNotFraction(val, out var v))
                return new DecimalValue { Value = Value }.Add(val);

            // Cross-multiplies with signs applied. For 1 1/2 + 1/3, l is 3/2, ln = 3 * 3 = 9 and
            // rn = 2 * 1 = 2, giving 11/6, which Normalize turns into 1 5/6.
            var l = ToKabunsu();
            var ln = l.Numerator * v.Denominator;
            if (l.IsMinus)
                ln = -ln;
            var rn = l.Denominator * v.Numerator;
            if (v.IsMinus)
                rn = -rn;
            // A negative sum sets the result's sign through the Numerator setter. For 1/3 - 1/2
            // the sum is 2 - 3 = -1 over 6, stored as 1/6 with IsMinus set.
            var numerator = ln + rn;
            var denominator = l.Denominator * v.Denominator;

            var result = new FractionValue(Angle)
            {
                Numerator = numerator,
                Denominator = denominator,
            };
            return Normalize(result);
        }

        public IValue Subtract(IValue val)
        {
            if (IsNotFraction(val, out var v))
                return new DecimalValue { Value = Value }.Subtract(val);

            // Subtraction adds the negated right operand. v is already in improper form, so its
            // IntValue is 0.
            var r = ToPlusMinusInverse(v);
            return Add(r);
        }

        public IValue Multiply(IValue val)
        {
            if (IsNotFraction(val, out var v))
                return new DecimalValue { Value = Value }.Multiply(val);

            var l = ToKabunsu();
            var numerator = l.Numerator * v.Numerator;
            var denominator = l.Denominator * v.Denominator;
            // The result is negative exactly when the operand signs differ. Both numerators are
            // stored as non-negative, so the Numerator setter adds no sign of its own here.
            var flg = l.IsMinus == v.IsMinus;

            var result = new FractionValue(Angle)
            {
                Numerator = numerator,
                Denominator = denominator,
                IsMinus = !flg,
            };

            return Normalize(result);
        }

        public IValue Divide(IValue val)
        {
            if (IsNotFraction(val, out var v))
                return new DecimalValue { Value = Value }.Divide(val);

            // Swaps the numerator and denominator of the improper right operand and keeps its
            // sign, so dividing by 2/3 multiplies by 3/2. A zero divisor leaves a zero
            // denominator, and the integer % or / inside Normalize then throws
            // DivideByZeroException.
            var reciprocal = new FractionValue(Angle)
            {
                Numerator = v.Denominator,
                Denominator = v.Numerator,
                IsMinus = v.IsMinus,
            };

            return Multiply(reciprocal);
        }

        public IValue XPowerY(IValue val)
        {
            // 余りにも計算が複雑になるので、強制的にDecimalValueにする。
            return new DecimalValue
            {
                Value = Math.Pow(Value, val.Value)
            };
        }

        /// <summary>
        /// 仮分数変換
        /// </summary>
        /// <returns></returns>
        public FractionValue ToKabunsu()
        {
            // For 2 3/4 this is 2 * 4 + 3 = 11, giving 11/4 with the same sign.
            int numerator = IntValue * Denominator;
            return new FractionValue(Angle)
            {
                Numerator = numerator + Numerator,
                Denominator = Denominator,
                IsMinus = IsMinus,
            };
        }
        /// <summary>
        /// 分数として表示できる場合 True を返す。
        /// </summary>
        /// <returns></returns>
        public bool IsFraction()
        {
            // Limits by digit count: with no integer part, up to 6 numerator digits and 3
            // denominator digits, 8 in total; with an integer part, up to 3 digits per part, 8 in
            // total. The final test returns false when Numerator is a multiple of Denominator, and
            // a zero Denominator makes it throw.
            var inte = IntValue.ToString(CalcState.DefaultCulture);
            var nume = Numerator.ToString(CalcState.DefaultCulture);
            var deno = Denominator.ToString(CalcState.DefaultCulture);
            if (IntValue == 0)
            {
                if (nume.Length > 6) return false;
                if (deno.Length > 3) return false;
                if (nume.Length + deno.Length > 8) return false;
            }
            else
            {
                if (inte.Length > 3) return false;
                if (nume.Length > 3) return false;
                if (deno.Length > 3) return false;
                if (inte.Length + nume.Length + deno.Length > 8) return false;
            }
            return Numerator % Denominator != 0;
        }

        /// <summary>
        /// 小数変換
        /// </summary>
        /// <returns></returns>
        public DecimalValue ToDecimalValue()
        {
            var value = IntValue + (double)Numerator / Denominator;
            if (IsMinus) value = -value;

            return new DecimalValue(Angle)
            {
                Value = value
            };
        }

        /// <summary>
        /// 帯分数変換
        /// </summary>
        /// <returns></returns>
        public FractionValue ToTaibunsu()
        {
            if (!IsFraction()) throw new InvalidOperationException("整数値に対してToTaibunsu()が呼び出された。");

            // Works on improper form, so IntValue is not read. A numerator equal to the
            // denominator never gets here because IsFraction rejects it, and 7/3 becomes 2 1/3.
            if (Numerator <= Denominator)
            {
                return new FractionValue(Angle)
                {
                    Numerator = Numerator,
                    Denominator = Denominator,
                    IsMinus = IsMinus,
                };
            }
            else
            {
                int numerator = Numerator % Denominator;
                int intVal = Numerator / Denominator;
                return new FractionValue(Angle)
                {
                    IntValue = intVal,
                    Numerator = numerator,
                    Denominator = Denominator,
                    IsMinus = IsMinus,
                };
            }
        }

        /// <summary>
        /// 約分
        /// </summary>
        /// <returns></returns>
        public FractionValue Yakubun()
        {
            // Euclid's algorithm on numerator and denominator, with IntValue left as is. For 6/8,
            // GetGCD(8, 6) goes to (6, 2), then (2, 0), and returns 2, giving 3/4. 0/5 becomes
            // 0/1.
            var maxValue = Math.Max(Numerator, Denominator);
            var minValue = Math.Min(Numerator, Denominator);
            var gcd = GetGCD(maxValue, minValue);
            return new FractionValue(Angle)
            {
                IntValue = IntValue,
                Numerator = Numerator / gcd,
                Denominator = Denominator / gcd,
                IsMinus = IsMinus,
            };
        }

        /// <summary>
        /// 最大公約数を求めて返す
        /// </summary>
        /// <param name="m">大きいほうの数</param>
        /// <param name="n">小さいほうの数</param>
        /// <returns></returns>
        public int GetGCD(int m, int n)
        {
            // Recurses until the remainder is 0. If m is smaller than n, the first step only swaps
            // them, since m % n is m.
            if (n == 0) return m;
            int r = m % n;
            return GetGCD(n, r);
        }

        public FractionValue ToPlusMinusInverse(IValue val)
        {
            // Casts without a check, so the argument must be a FractionValue; Subtract passes the
            // fraction produced by IsNotFraction.
            var span = (FractionValue)val;
            return new FractionValue(Angle)
            {
                IntValue = span.IntValue,
                Numerator = span.Numerator,
                Denominator = span.Denominator,
                IsMinus = !span.IsMinus,
            };
        }

        public void SignChange()
        {
            IsMinus = !IsMinus;
        }

        public override string ToString()
        {
            // Sign, parts separated by '/', and a trailing period: 1 2/3 prints as +1/2/3.
            var sign = IsMinus ? "-" : "+";
            if (IntValue == 0)
                return $"{ sign }{Numerator }/{ Denominator }.";
            else
                return $"{ sign }{IntValue }/{Numerator }/{ Denominator }.";
        }
    }
}
