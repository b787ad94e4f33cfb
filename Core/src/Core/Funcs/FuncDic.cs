/*
 * Maps calculator keys to one-argument functions over IValue, drawn from FuncUtil and
 * TrigonometricFunc methods. The table is built lazily on the first call to either DoFunction or
 * IsFunction, and is only read after that. A caller can use IsFunction to test a key before
 * dispatching, and DoFunction applies the mapped function to the given value.
 */
using System;
using System.Collections.Generic;
using Core.Enums;
using Core.Numbers;
using System.Runtime;

namespace Core.Funcs
{
    public static class FuncDic
    {
        public static IValue DoFunction(Keys key, IValue x)
        {
            Func<IValue, IValue> func;
            if (_dic.Value.TryGetValue(key, out func))
            {
                return func(x);
            }
            // A key without an entry gives null rather than throwing, so callers must check the
            // result or call IsFunction first.
            return null;
        }

        public static bool IsFunction(Keys key)
        {
            return _dic.Value.ContainsKey(key);
        }

        /// <summary>
        /// With Lazy's default thread-safety mode, the factory runs only once, even when several
        /// threads make the first access at the same time.
        /// </summary>
        private static Lazy<Dictionary<Keys, Func<IValue, IValue>>> _dic = new Lazy<Dictionary<Keys, Func<IValue, IValue>>>(() =>
        {
            // The capacity of 24 matches the number of entries added below, and Add throws if a
            // key is added twice.
            var dic = new Dictionary<Keys, Func<IValue, IValue>>(24);
            dic.Add(Keys.Truncate, FuncUtil.Truncate);
            dic.Add(Keys.CubeRoot, FuncUtil.CubeRoot);
            dic.Add(Keys.Reciprocal, FuncUtil.Reciprocal);
            dic.Add(Keys.Sin, TrigonometricFunc.Sin);
            dic.Add(Keys.Cos, TrigonometricFunc.Cos);
            dic.Add(Keys.Tan, TrigonometricFunc.Tan);
            dic.Add(Keys.ArcSin, TrigonometricFunc.ASin);
            dic.Add(Keys.ArcCos, TrigonometricFunc.ACos);
            dic.Add(Keys.ArcTan, TrigonometricFunc.ATan);
            dic.Add(Keys.Sinh, TrigonometricFunc.Sinh);
            dic.Add(Keys.Cosh, TrigonometricFunc.Cosh);
            dic.Add(Keys.Tanh, TrigonometricFunc.Tanh);
            dic.Add(Keys.ArcSinh, TrigonometricFunc.ASinh);
            dic.Add(Keys.ArcCosh, TrigonometricFunc.ACosh);
            dic.Add(Keys.ArcTanh, TrigonometricFunc.ATanh);
            dic.Add(Keys.SquareRoot, FuncUtil.SquareRoot);
            dic.Add(Keys.Power2, FuncUtil.Power2);
            dic.Add(Keys.Log10, FuncUtil.Log10);
            dic.Add(Keys.TenPowerX, FuncUtil.TenPowerX);
            dic.Add(Keys.Ln, FuncUtil.Log);
            dic.Add(Keys.ePowerX, FuncUtil.EPowerX);
            dic.Add(Keys.Factorial, FuncUtil.Factorial);
            dic.Add(Keys.Sixty, FuncUtil.Sixty);
            dic.Add(Keys.ImproperFraction, FuncUtil.ImproperFraction);

            return dic;
        });
    }
}
