/*
 * Converts angles between degrees, radians and grades with plain double formulas, and converts
 * between rectangular and polar coordinates. The coordinate conversions pass values through
 * FuncUtil and TrigonometricFunc as IValue and cast the results back to DecimalValue to build the
 * returned Polar or Rectangular.
 */
using Core.Enums;
using Core.Funcs;
using Core.Numbers;

namespace Core.Converters
{
    /// <summary>
    /// 角度変換クラス
    /// </summary>
    public static class AngleConv
    {
        /// <summary>
        /// DegreeからRadianへ
        /// </summary>
        public static double DegreeToRadian(double degree)
        {
            return degree * System.Math.PI / 180;
        }

        /// <summary>
        /// RadianからDegreeへ
        /// </summary>
        public static double RadianToDegree(double radian)
        {
            return radian * 180 / System.Math.PI;
        }

        /// <summary>
        /// A grade is a 400th of a turn, so degrees scale by 10/9: 90 degrees gives 100 grades.
        /// </summary>
        public static double DegreeToGrade(double degree)
        {
            return 10 * degree / 9;
        }

        public static double RadianToGrade(double radian)
        {
            return 200 * radian / System.Math.PI;
        }

        public static double GradeToDegree(double grade)
        {
            return 9 * grade / 10;
        }

        public static double GradeToRadian(double grade)
        {
            return System.Math.PI * grade / 200;
        }

        /// <summary>
        /// 直交座標から極座標
        /// </summary>
        public static Polar Rectangular2Polar(Rectangular rect)
        {
            var x2 = FuncUtil.Power2(rect.X);
            var y2 = FuncUtil.Power2(rect.Y);
            var r = FuncUtil.SquareRoot(x2.Add(y2));
            // Carries the sign of y so that points below the x axis get a negative angle; y equal
            // to 0 counts as positive. For (0, -2), r is 2, acos(0) is a quarter turn, and theta
            // becomes minus that quarter turn.
            var sign = new DecimalValue(Angles.Degree) { Value = rect.Y.Value < 0 ? -1 : 1 };

            // x = r cos(θ)
            // x / r = cos(θ)
            // θ =acos(x/r)
            var acos = TrigonometricFunc.ACos(rect.X.Divide(r));

            var theta = sign.Multiply(acos);

            return new Polar(r.Value, (DecimalValue)theta);
        }

        /// <summary>
        /// 極座標から直交座標
        /// </summary>
        public static Rectangular Polar2Rectangular(Polar p)
        {
            var v = new DecimalValue(Angles.Degree) { Value = p.R};
            var x = v.Multiply(TrigonometricFunc.Cos(p.Theta));
            var y = v.Multiply(TrigonometricFunc.Sin(p.Theta));

            return new Rectangular((DecimalValue)x, (DecimalValue)y);
        }
    }
}
