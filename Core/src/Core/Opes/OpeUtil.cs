/*
 * Counting and power helpers over IValue, built on FuncUtil's factorial and reciprocal.
 */
using System;
using Core.Enums;
using Core.Funcs;
using Core.Numbers;

namespace Core.Opes
{
    public static class OpeUtil
    {
        /// <summary>
        /// Computes nPr as n!/(n-r)!, e.g. n=5 and r=2 give 120/6 = 20.
        /// </summary>
        public static IValue Permutation(IValue n, IValue r)
        {
            var nF = FuncUtil.Factorial(n);
            var nminusR = n.Subtract(r);
            var nminusRF = FuncUtil.Factorial(nminusR);
            return nF.Divide(nminusRF);
        }

        /// <summary>
        /// Computes nCr as n!/((n-r)!·r!), e.g. n=5 and r=2 give 120/(6·2) = 10.
        /// </summary>
        public static IValue Combination(IValue n, IValue r)
        {
            var nF = FuncUtil.Factorial(n);
            var rF = FuncUtil.Factorial(r);
            var denominator = FuncUtil.Factorial(n.Subtract(r)).Multiply(rF);
            return nF.Divide(denominator);
        }

        public static IValue XPowerY(IValue x, IValue y)
        {
            // The result is always a DecimalValue that keeps x's angle unit, whatever x's number
            // type is.
            var result = new DecimalValue(x.Angle);
            result.Value = Math.Pow(x.Value, y.Value);
            return result;
        }

        public static IValue XPowerReciprocalY(IValue x, IValue y)
        {
            // Raises x to the power 1/y, e.g. x=8 and y=3 give about 2.
            return XPowerY(x, FuncUtil.Reciprocal(y));
        }
    }
}
