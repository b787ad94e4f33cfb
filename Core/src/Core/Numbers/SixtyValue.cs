/*
 * Represents a sexagesimal quantity as whole degrees, whole minutes and fractional seconds, with a
 * separate sign flag. Arithmetic between two SixtyValues runs on total seconds from ToSecond and
 * is converted back by SecondToSixty. An operand of any other type drops the result to a
 * DecimalValue computed from Value in decimal degrees. SecondToSixty splits the magnitude through
 * TimeSpan, rounds the seconds to 9 places and carries a full 60 seconds or 60 minutes into the
 * next unit.
 */
using Core.Enums;
using System;

namespace Core.Numbers
{
    public class SixtyValue : IValue
    {
        public NumberTypes NumberType => NumberTypes.SixtyDecimal;

        public Angles Angle { get; private set; }
        public bool InExponent { get; set; }

        public double Value
        {
            get
            {
                // Decimal degrees: 1°30'36" gives 1 + 0.5 + 0.01 = 1.51.
                var val = Degree + Minute / 60.0 + Second / 3600.0;
                if (IsMinus == false)
                    return val;
                else
                    return -val;
            }
        }

        /// <summary>度</summary>
        public int Degree { get; set; } = 0;
        /// <summary>分</summary>
        public int Minute { get; set; } = 0;
        /// <summary>秒</summary>
        public double Second { get; set; } = 0;
        /// <summary>マイナス</summary>
        public bool IsMinus { get; private set; }

        /// <summary>()のレベル</summary>
        public int KakkoLevel { get; set; }

        /// <summary>
        /// This constructor takes the angle unit from the global mode through Clear; the Angles
        /// constructor does not call Clear.
        /// </summary>
        public SixtyValue() => Clear();

        public SixtyValue(Angles angle)
        {
            Angle = angle;
        }

        public IValue Clone()
        {
            return new SixtyValue(Angle)
            {
                Degree = this.Degree,
                Minute = this.Minute,
                Second = this.Second,
                IsMinus = this.IsMinus,
            };
        }

        public void Clear()
        {
            // IsMinus is not reset here; only the parts and the angle unit are.
            Degree = 0;
            Minute = 0;
            Second = 0;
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

        #region 四則演算

        public IValue Add(IValue val)
        {
            if (val is SixtyValue)
            {
                var second = ToSecond();
                var valS = ToSecond(val);
                return SecondToSixty(second + valS);
            }
            else
            {
                return new DecimalValue
                {
                    Value = Value + val.Value
                };
            }
        }

        public IValue Subtract(IValue val)
        {
            if (val is SixtyValue)
            {
                var second = ToSecond();
                var valS = ToSecond(val);
                return SecondToSixty(second - valS);
            }
            else
            {
                return new DecimalValue
                {
                    Value = Value - val.Value
                };
            }
        }

        public IValue Multiply(IValue val)
        {
            if (val is SixtyValue)
            {
                var second = ToSecond();
                var valS = ToSecond(val);
                // A product of seconds is in seconds squared, so dividing by 3600 brings it back
                // to seconds on the degree scale: 2° × 3° gives 7200 × 10800 / 3600 = 21600 s =
                // 6°.
                return SecondToSixty(second * valS / 3600);
            }
            else
            {
                return new DecimalValue
                {
                    Value = Value * val.Value
                };
            }
        }

        public IValue Divide(IValue val)
        {
            if (val is SixtyValue)
            {
                var second = ToSecond();
                var valS = ToSecond(val);
                // Multiplying the ratio by 3600 returns the quotient on the degree scale: 6° ÷ 2°
                // gives 21600 / 7200 * 3600 = 10800 s = 3°.
                return SecondToSixty(second / valS * 3600);
            }
            else
            {
                return new DecimalValue
                {
                    Value = Value / val.Value
                };
            }
        }

        public IValue XPowerY(IValue val)
        {
            // 余りにも計算が複雑になるので、強制的にDecimalValueにする。
            return new DecimalValue
            {
                Value = Math.Pow(Value, val.Value)
            };
        }

        #endregion

        public double ToSecond()
        {
            // 1°2'3.5" gives 3600 + 120 + 3.5 = 3723.5 seconds, negated when IsMinus is set.
            var seconds = (Degree * 60 * 60) + (Minute * 60) + Second;
            if (IsMinus)
            {
                seconds = -seconds;
            }
            return seconds;
        }

        private double ToSecond(IValue val)
        {
            if (val is SixtyValue)
            {
                return ((SixtyValue)val).ToSecond();
            }
            else
            {
                throw new NotSupportedException($"処理できない型({val.GetType().FullName})");
            }
        }

        public SixtyValue SecondToSixty(double second)
        {
            var abs = Math.Abs(second);
            // Whole seconds go through TimeSpan while the fraction is kept apart and added back.
            // Days * 24 + Hours gives the degrees, so 90000 s, which is 1 day 1 hour, gives 25
            // degrees.
            var intSec = (int)abs;
            var pointSec = abs - intSec;
            TimeSpan sec = new TimeSpan(0, 0, intSec);
            int degree = sec.Days * 24 + sec.Hours;
            int minute = sec.Minutes;
            // Rounding to 9 places can turn 59.9999999999 into 60, which the steps below carry
            // into the minute and, if that reaches 60, into the degree: 3599.9999999999 s becomes
            // 1°0'0.
            double s = Math.Round(sec.Seconds + pointSec, 9);

            if (Math.Abs(s - 60) < double.Epsilon)
            {
                minute++;
                s = 0;
            }

            if (minute == 60)
            {
                degree++;
                minute = 0;
            }

            return new SixtyValue(Angle)
            {
                Degree = degree,
                Minute = minute,
                Second = s,
                IsMinus = second < 0
            };
        }

        public void SignChange()
        {
            IsMinus = !IsMinus;
        }

        public override string ToString()
        {
            // 秒は小数2桁まで表示する。
            var s = Math.Round(Second, 2);
            var sign = IsMinus ? "-" : "";
            // Parts are separated by apostrophes, for example -1'30'36.5.
            return $"{sign}{Degree}'{Minute}'{s}";
        }

        public static SixtyValue Create(double val)
        {
            // Decimal degrees are turned into seconds first: 1.51 becomes 5436 s, which splits
            // into 1°30'36".
            var s = val * 3600;
            var obj = new SixtyValue();
            return obj.SecondToSixty(s);
        }
    }
}
