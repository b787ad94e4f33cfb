/*
 * Keeps a running count, sum and sum of squares, so statistics come without storing the data;
 * Remove undoes an Add by subtracting the same value. The two deviations use the sum-of-squares
 * identity and return zero when there is no data.
 */
using Core.Enums;
using Core.Funcs;
using Core.Numbers;

namespace Core.Registers
{
    /// <summary>
    /// 標準偏差用クラス
    /// </summary>
    public class StandardDeviation
    {
        private int _count;
        private double _sum;
        private double _sumOfSquare;

        public StandardDeviation()
        {
            Clear();
        }

        public void Clear()
        {
            _count = 0;
            _sum = 0;
            _sumOfSquare = 0;
        }

        public void Add(IValue val)
        {
            _count++;
            _sum += val.Value;
            _sumOfSquare += FuncUtil.Power2(val)
                .Value;
        }

        public void Remove(IValue val)
        {
            // Removal assumes the value was added earlier; an empty set is left unchanged, so the
            // count stays at zero or above.
            if (_count > 0)
            {
                _count--;
                _sum -= val.Value;
                _sumOfSquare -= FuncUtil.Power2(val)
                    .Value;
            }
        }

        public IValue SDofPopulation()
        {
            if (_count == 0)
            {
                return new DecimalValue { Value = 0 };
            }

            // Computes sqrt((sum of squares - sum^2 / n) / n). For 2 and 4: n is 2, sum 6, squares
            // 20, so 20 - 36/2 = 2, then 2/2 = 1, and the result is 1.
            var sum2 = FuncUtil.Power2(Sum());
            var SqSum = SumOfSquares();
            var Nnum = DataCount();

            var ds = sum2.Divide(Nnum);
            var sss = SqSum.Subtract(ds);
            var div = sss.Divide(Nnum);

            return FuncUtil.SquareRoot(div);
        }

        public IValue SDofSpecimen()
        {
            if (_count == 0)
            {
                return new DecimalValue { Value = 0 };
            }

            var sum2 = FuncUtil.Power2(Sum());
            var SqSum = SumOfSquares();
            var Nnum = DataCount();

            var ds = sum2.Divide(Nnum);
            var sss = SqSum.Subtract(ds);
            // The sample form divides by n - 1 instead, so the same data gives 2/1 and a result of
            // about 1.414.
            var n1 = Nnum.Subtract(new DecimalValue(Angles.Degree){Value = 1});
            var div = sss.Divide(n1);
            return FuncUtil.SquareRoot(div);
        }

        /// <summary>
        /// データ個数
        /// </summary>
        public IValue DataCount()
        {
            return new DecimalValue { Value = _count };
        }

        /// <summary>
        /// 標準偏差用:データの平均
        /// </summary>
        public IValue Average()
        {
            var ret = _count == 0 ? 0 : _sum / _count;

            return new DecimalValue { Value = ret };
        }

        /// <summary>
        /// 標準偏差用:データの合計
        /// </summary>
        public IValue Sum()
        {
            return new DecimalValue { Value = _sum };
        }

        /// <summary>
        /// 標準偏差用:2乗のデータの合計
        /// </summary>
        public IValue SumOfSquares()
        {
            return new DecimalValue { Value = _sumOfSquare };
        }
    }
}
