/*
 * Checks the engine's results through Run, which makes a fresh Calculator, presses On, feeds the
 * keys and reads XRegisterDisplayValue as a string. The expected strings use the display's forms:
 * plain numbers without sign or point, fractions as +a/b., sexagesimal values as d'm's, and base-n
 * values written in that base with lowercase hex digits. The tests cover precedence, powers and
 * roots, polar conversion, percent and constants, memory, SD statistics, number bases with
 * LimitOverException, fractions and sexagesimal arithmetic.
 */
using Core;
using Core.Enums;
using System.Threading.Tasks;
using Xunit;
using static Core.Enums.Keys;

namespace Tests
{
    /// <summary>
    /// Core.Calculator の計算規則 (キー入力 → X レジスタの表示値)
    /// </summary>
    public class EngineTests
    {
        /// <summary>ON で初期化してからキーを順に入力し、表示値を文字列で返す</summary>
        public static string Run(params Keys[] keys)
        {
            var calc = new Calculator();
            // On is pressed first because the modes that keys such as ModeBinary or ModeSD select
            // are held in static CalcState, which every Calculator shares.
            calc.Input(On);
            foreach (var key in keys)
            {
                calc.Input(key);
            }
            return calc.XRegisterDisplayValue.ToString();
        }

        [Fact]
        public void PrecedenceAndParentheses()
        {
            // × binds tighter than +, so 2 + 3 × 4 = 14. In 2 + 3 × 4 + 1, the product is folded
            // before the second + is applied, giving 15.
            Assert.Equal("14", Run(Num2, Add, Num3, Multiply, Num4, Equal));
            Assert.Equal("15", Run(Num2, Add, Num3, Multiply, Num4, Add, Num1, Equal));
            Assert.Equal("20", Run(KakkoOpen, Num2, Add, Num3, KakkoClose, Multiply, Num4, Equal));
            // Nested brackets: 2 × (3 + (4 - 1)) = 12.
            Assert.Equal("12", Run(Num2, Multiply, KakkoOpen, Num3, Add, KakkoOpen, Num4, Subtract, Num1, KakkoClose, KakkoClose, Equal));
            // 閉じ括弧を省略しても = で閉じる
            Assert.Equal("21", Run(Num1, Add, KakkoOpen, Num2, Add, Num3, KakkoClose, Multiply, Num4, Equal));
            // Here the bracket really is left open; = closes it, so 2 × (2 + 3 gives 10.
            Assert.Equal("10", Run(Num2, Multiply, KakkoOpen, Num2, Add, Num3, Equal));
        }

        [Fact]
        public async Task PowerRootPermutationCombination()
        {
            Assert.Equal("1024", Run(Num2, XPowerY, Num1, Num0, Equal));
            // XPowerReciprocalY takes the y-th root, so the cube root of 8 is 2. 5P2 = 20 and 5C2
            // = 10.
            Assert.Equal("2", Run(Num8, XPowerReciprocalY, Num3, Equal));
            Assert.Equal("20", Run(Num5, Permutation, Num2, Equal));
            Assert.Equal("10", Run(Num5, Combination, Num2, Equal));
            // x^y は × より先に計算する
            Assert.Equal("24", Run(Num3, Multiply, Num2, XPowerY, Num3, Equal));
            // int の範囲を超える n! も止まる (途中で ∞ になる)
            var factorial = Task.Run(() => Run(Num1, Exp, Num1, Num0, Factorial));
            // The run is raced against a 10-second delay, so a factorial loop that never ends
            // fails the test instead of hanging it. The factorial of 1e10 must return positive
            // infinity, formatted with CalcState.DefaultCulture.
            Assert.Same(factorial, await Task.WhenAny(factorial, Task.Delay(10000)));
            Assert.Equal(double.PositiveInfinity.ToString(CalcState.DefaultCulture), await factorial);
        }

        [Fact]
        public void RectangularAndPolar()
        {
            // Converting (3, 4) to polar puts r = 5 in X, and X2Y brings θ = 53.13010235 degrees.
            // Converting r = 2, θ = 60 back gives x = 1 and y = 1.732050808.
            Assert.Equal("5", Run(Num3, Rectanguler2Polar, Num4, Equal));
            Assert.Equal("53.13010235", Run(Num3, Rectanguler2Polar, Num4, Equal, X2Y));
            Assert.Equal("1", Run(Num2, Polar2Rectanguler, Num6, Num0, Equal));
            Assert.Equal("1.732050808", Run(Num2, Polar2Rectanguler, Num6, Num0, Equal, X2Y));
            // y = 0 で x < 0 なら θ = 180
            Assert.Equal("180", Run(Num1, SignChange, Rectanguler2Polar, Num0, Equal, X2Y));
        }

        [Fact]
        public void PercentAndConstantCalculation()
        {
            // 200 × 15 % gives 30. PercentAdd then adds it (230) and PercentSubtract takes it away
            // (170). 50 ÷ 200 % gives 25.
            Assert.Equal("30", Run(Num2, Num0, Num0, Multiply, Num1, Num5, Percent));
            Assert.Equal("230", Run(Num2, Num0, Num0, Multiply, Num1, Num5, Percent, PercentAdd));
            Assert.Equal("170", Run(Num2, Num0, Num0, Multiply, Num1, Num5, Percent, PercentSubtract));
            Assert.Equal("25", Run(Num5, Num0, Divide, Num2, Num0, Num0, Percent));
            // 増加率: (a + b) / b × 100
            Assert.Equal("160", Run(Num3, Num0, Num0, Add, Num5, Num0, Num0, Percent));
            // × × で K (定数計算): 2 が定数として残る
            Assert.Equal("6", Run(Num2, Multiply, Multiply, Num3, Equal));
            // After × ×, the 2 stays as a constant: 2 × 3 = 6, and a new 4 = gives 2 × 4 = 8. With
            // + +, 3 + 10 = 13.
            Assert.Equal("8", Run(Num2, Multiply, Multiply, Num3, Equal, Num4, Equal));
            Assert.Equal("13", Run(Num3, Add, Add, Num1, Num0, Equal));
        }

        [Fact]
        public void Memory()
        {
            // AC clears the display but not memory, so recalling 5 + 1 gives 6. M+ 5 then M- 2
            // leaves 3.
            Assert.Equal("6", Run(Num5, MemoryIn, Ac, MemoryRecall, Add, Num1, Equal));
            Assert.Equal("3", Run(Num5, MemoryPlus, Num2, MemoryMinus, MemoryRecall));
            // M+ finishes the pending 3 + 3 first and adds 6 to the stored 4, giving 10.
            Assert.Equal("10", Run(Num4, MemoryIn, Ac, Num3, Add, Num3, MemoryPlus, MemoryRecall));
            Assert.Equal("5", Run(Num5, X2M, MemoryRecall));
            // Min は入力中の数値を確定する (保留中の演算は残す)
            Assert.Equal("8", Run(Num5, MemoryIn, Num3, MemoryPlus, Ac, MemoryRecall));
            // Min stores 2 but keeps the pending +, so typing 3 = still gives 2 + 3 = 5.
            Assert.Equal("5", Run(Num2, Add, MemoryIn, Num3, Equal));
            // ON はメモリも消す
            var calc = new Calculator();
            // This calculator is fed keys directly, so HasMemory can be read both before and after
            // On.
            calc.Input(Num5);
            calc.Input(MemoryIn);
            Assert.True(calc.HasMemory);
            calc.Input(On);
            Assert.False(calc.HasMemory);
        }

        [Fact]
        public void StandardDeviation()
        {
            // Data 2 and 4 give: mean 3, count 2, population deviation 1, sample deviation
            // 1.414213562, sum 6, and sum of squares 4 + 16 = 20.
            Keys[] data = { ModeSD, Num2, DataInsert, Num4, DataInsert };
            Assert.Equal("3", Run(Concat(data, SdAverage)));
            Assert.Equal("2", Run(Concat(data, SdCount)));
            Assert.Equal("1", Run(Concat(data, SdSigma)));
            Assert.Equal("1.414213562", Run(Concat(data, SdSample)));
            Assert.Equal("6", Run(Concat(data, SdSum)));
            Assert.Equal("20", Run(Concat(data, SdSquareSum)));
            // 2 × 3 DT は 2 を 3 件
            Assert.Equal("3", Run(ModeSD, Num2, Multiply, Num3, DataInsert, SdCount));
            // Typing 4 then DataDelete removes one 4, leaving a count of 1. Sac clears all data,
            // so the count is 0.
            Assert.Equal("1", Run(Concat(data, Num4, DataDelete, SdCount)));
            Assert.Equal("0", Run(Concat(data, Sac, SdCount)));
        }

        [Fact]
        public void BaseNumbersAndLogic()
        {
            // In binary, 101 AND 110 = 100, OR = 111, and XOR = 011, shown as 11.
            Assert.Equal("100", Run(ModeBinary, Num1, Num0, Num1, And, Num1, Num1, Num0, Equal));
            Assert.Equal("111", Run(ModeBinary, Num1, Num0, Num1, Or, Num1, Num1, Num0, Equal));
            Assert.Equal("11", Run(ModeBinary, Num1, Num0, Num1, Xor, Num1, Num1, Num0, Equal));
            // Hex A + 1 is shown as lowercase b. Octal 7 + 1 = 10.
            Assert.Equal("b", Run(ModeHexa, NumA, Add, Num1, Equal));
            Assert.Equal("10", Run(ModeOctal, Num7, Add, Num1, Equal));
            // Hex EE shows as 238 once ModeDecimal converts it.
            Assert.Equal("238", Run(ModeHexa, NumE, NumE, ModeDecimal));
            // 10進から切り替えると小数は切り捨て
            Assert.Equal("1100", Run(Num1, Num2, Period, Num5, ModeBinary));
            // 範囲外は LimitOverException
            Assert.Throws<LimitOverException>(() => Run(Num1, Num0, Num0, Num0, ModeBinary));
        }

        [Fact]
        public void Fractions()
        {
            // 1/2 + 1/3 = 5/6, shown as +5/6. Each Fraction press after = toggles between the
            // decimal 0.8333333333 and the fraction.
            Assert.Equal("+5/6.", Run(Num1, Fraction, Num2, Add, Num1, Fraction, Num3, Equal));
            Assert.Equal("0.8333333333", Run(Num1, Fraction, Num2, Add, Num1, Fraction, Num3, Equal, Fraction));
            Assert.Equal("+5/6.", Run(Num1, Fraction, Num2, Add, Num1, Fraction, Num3, Equal, Fraction, Fraction));
            // The mixed number 5 1/2 times 2 gives 11, which is shown as a whole number.
            Assert.Equal("11", Run(Num5, Fraction, Num1, Fraction, Num2, Multiply, Num2, Equal));
            // 分母が4桁になっても約分すれば分数で表示できる
            Assert.Equal("+1/25.", Run(Num1, Fraction, Num5, Num0, Add, Num1, Fraction, Num5, Num0, Equal));
        }

        [Fact]
        public void DegreesMinutesSeconds()
        {
            // Pressing HourMinuteSecond a second time ends the entry 1°30′ as 1.5 degrees. Sixty
            // turns a decimal back into d'm's form, so 1.5 gives 1'30'0.
            Assert.Equal("1.5", Run(Num1, HourMinuteSecond, Num3, Num0, HourMinuteSecond));
            Assert.Equal("1'30'0", Run(Num1, HourMinuteSecond, Num3, Num0, HourMinuteSecond, Sixty));
            Assert.Equal("1'30'0", Run(Num1, Period, Num5, Sixty));
            // 秒の繰り上がりで 60 分になれば度へ繰り上がる
            Assert.Equal("1'0'0", Run(Num1, Subtract, Num1, Exp, Num1, Num4, SignChange, Equal, Sixty));
            // A sexagesimal value plus a decimal gives a decimal: 1.5 + 1 = 2.5.
            Assert.Equal("2.5", Run(Num1, HourMinuteSecond, Num3, Num0, HourMinuteSecond, Add, Num1, Equal));
            // 60進同士の × ÷ は度の単位で計算する
            Assert.Equal("2'0'0", Run(Num1, Sixty, Multiply, Num2, Sixty, Equal));
            // As with ×, 2° ÷ 1° is computed on degree values and shown as 2'0'0.
            Assert.Equal("2'0'0", Run(Num2, Sixty, Divide, Num1, Sixty, Equal));
        }

        /// <summary>
        /// Returns a new array holding first followed by rest. Neither input is changed, so a
        /// shared prefix such as the SD data can be reused across asserts.
        /// </summary>
        private static Keys[] Concat(Keys[] first, params Keys[] rest)
        {
            var all = new Keys[first.Length + rest.Length];
            first.CopyTo(all, 0);
            rest.CopyTo(all, first.Length);
            return all;
        }
    }
}
