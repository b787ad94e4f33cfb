/*
 * Checks the calculator's key behaviour end to end by sending key names through TestApp and
 * comparing the trimmed LCD text or the lit indicators. Each test starts a fresh app, and some go
 * on tapping the same platform with Input to check what a later key does to the state left by
 * earlier ones.
 */
using Xunit;
using static Tests.TestApp;

namespace Tests
{
    /// <summary>
    /// キーのタップ → MainViewModel.KeyCommand → MainModel → Calculator → LcdPanel の表示、の仕事ごとのテスト
    /// </summary>
    public class KeyTests
    {
        /// <summary>
        /// Splits on single spaces only, so a doubled space would send an empty key name.
        /// </summary>
        static string[] Keys(string keys)
        {
            return keys.Split(' ');
        }

        [Fact]
        public void ArithmeticAndParentheses()
        {
            Assert.Equal("3.", Start(Keys("Num1 Add Num2 Equal")).Lcd());
            Assert.Equal("14.", Start(Keys("Num2 Add Num3 Multiply Num4 Equal")).Lcd());
            var p = Start("KakkoOpen");
            // The LCD shows the parenthesis depth at the left and the mantissa at the right, as
            // TestApp.Lcd reads it.
            Assert.Equal("C01           0.", p.Lcd());
            // Continues on the same platform after the open parenthesis, so the keys compute
            // (2+3)×4 = 20.
            Assert.Equal("20.", Input(p, Keys("Num2 Add Num3 KakkoClose Multiply Num4 Equal")).Lcd());
        }

        [Fact]
        public void NumberEntryDisplay()
        {
            Assert.Equal("12.5", Start(Keys("Num1 Num2 Period Num5")).Lcd());
            var p = Start(Keys("Num1 Period Num5 Exp Num3"));
            // Mantissa and exponent are shown apart, and Equal then gives 1.5 × 10³ = 1500.
            Assert.Equal("1.5  03", p.Lcd());
            Assert.Equal("1500.", Input(p, "Equal").Lcd());
            // SignChange after Exp negates the exponent, not the mantissa.
            Assert.Equal("1.5 -03", Start(Keys("Num1 Period Num5 Exp Num3 SignChange")).Lcd());
            Assert.Equal("-5.", Start("Num5", "SignChange").Lcd());
        }

        [Fact]
        public void Functions()
        {
            // The result 1024 is 2 raised to 10.
            Assert.Equal("1024.", Start(Keys("Num2 Inverse Multiply Num1 Num0 Equal")).Lcd());
            Assert.Equal("3.", Start(Keys("Num9 SquareRoot")).Lcd());
            Assert.Equal("0.5", Start(Keys("Num3 Num0 Sin")).Lcd());
            Assert.Equal("30.", Start(Keys("Num0 Period Num5 Inverse Sin")).Lcd());
            // The result 120 is 5·4·3·2·1.
            Assert.Equal("120.", Start(Keys("Num5 Inverse MemoryRecall")).Lcd());
            Assert.Equal("20.", Start(Keys("Num5 Inverse KakkoOpen Num2 Equal")).Lcd());
            Assert.Equal("1.175201194", Start(Keys("Num1 Hyperbolic Sin")).Lcd());
            Assert.Equal("-E10-", Start(Keys("Num9 Num0 SignChange Tan")).Lcd());
        }

        [Fact]
        public void Memory()
        {
            var p = Start(Keys("Num5 MemoryIn AllClear MemoryRecall Add Num1 Equal"));
            Assert.Equal("6.", p.Lcd());
            Assert.Contains("M", p.Indicators());
        }

        [Fact]
        public void ConstantCalculationAndPercent()
        {
            // Pressing Multiply twice lights K and keeps 2 as a constant factor, so a later 4
            // followed by Equal gives 2×4 = 8.
            var p = Start(Keys("Num2 Multiply Multiply Num3 Equal"));
            Assert.Equal("6.", p.Lcd());
            Assert.Contains("K", p.Indicators());
            Assert.Equal("8.", Input(p, "Num4", "Equal").Lcd());

            // 15 Inverse Equal against 200 gives 30, which is 15% of 200, and Add then gives
            // 200+30 = 230.
            p = Start(Keys("Num2 Num0 Num0 Multiply Num1 Num5 Inverse Equal"));
            Assert.Equal("30.", p.Lcd());
            Assert.Equal("230.", Input(p, "Add").Lcd());
            // With no first operand the same keys leave 5, and Add does not change it.
            p = Start(Keys("Num5 Inverse Equal"));
            Assert.Equal("5.", p.Lcd());
            Assert.Equal("5.", Input(p, "Add").Lcd());
        }

        [Fact]
        public void FractionsAndDegreesMinutesSeconds()
        {
            var p = Start(Keys("Num1 Fraction Num2 Add Num1 Fraction"));
            // While the second fraction is being typed, only its numerator and the fraction mark
            // are shown.
            Assert.Equal("1/", p.Lcd());
            // The sum is 1/2 + 1/3 = 5/6.
            Assert.Equal("5/6.", Input(p, Keys("Num3 Equal")).Lcd());

            p = Start(Keys("Num1 HourMinuteSecond Num3 Num0 HourMinuteSecond"));
            // 1 hour 30 minutes becomes 1.5, and Inverse HourMinuteSecond turns it back into the
            // sexagesimal form.
            Assert.Equal("1.5", p.Lcd());
            Assert.Equal("1'30'0", Input(p, "Inverse", "HourMinuteSecond").Lcd());
        }

        [Fact]
        public void BaseNumbers()
        {
            var p = Start("Mode", "Num3");
            Assert.Contains("HEX", p.Indicators());
            // In HEX mode the Fraction key enters a digit whose successor is b.
            Assert.Equal("b.", Input(p, Keys("Fraction Add Num1 Equal")).Lcd());

            // Binary 1101 and 110 are 13 and 6, and the result 100 is binary for 4, which Mode
            // Num0 shows in decimal.
            p = Start(Keys("Mode Num1 Num1 Num0 Num1 SquareRoot Num1 Num1 Num0 Equal"));
            Assert.Equal("100.", p.Lcd());
            Assert.Equal("4.", Input(p, "Mode", "Num0").Lcd());
            Assert.Contains("DEG", p.Indicators());
            // 16進は 8 桁 (±7fffffff) まで
            Assert.Equal("-E10-", Start(Keys("Num3 Num0 Num0 Num0 Num0 Num0 Num0 Num0 Num0 Num0 Mode Num3")).Lcd());
        }

        [Fact]
        public void StandardDeviation()
        {
            var p = Start(Keys("Mode Period Num2 MemoryPlus Num4 MemoryPlus"));
            Assert.Contains("SD", p.Indicators());
            // 3 is the mean of 2 and 4, and 2 matches the number of entries. After Inverse
            // AllClear the same key gives 0.
            Assert.Equal("3.", Input(p, "Inverse", "Num7").Lcd());
            Assert.Equal("2.", Input(p, "Inverse", "Num6").Lcd());
            Assert.Equal("0.", Input(p, Keys("Inverse AllClear Inverse Num6")).Lcd());
        }

        [Fact]
        public void FixSciNormAndRound()
        {
            var p = Start(Keys("Mode Num7 Num2"));
            Assert.Contains("FIX", p.Indicators());
            // Mode Num7 Num2 fixes two decimals, so 10/3 is shown as 3.33.
            Assert.Equal("3.33", Input(p, Keys("Num1 Num0 Divide Num3 Equal")).Lcd());
            Assert.Equal("3.333333333", Input(p, "Mode", "Num9").Lcd());
            // After Inverse Num0 in FIX mode, normal mode still shows 3.33, so the kept value
            // itself was rounded.
            Assert.Equal("3.33", Input(p, Keys("Mode Num7 Num2 Inverse Num0 Mode Num9")).Lcd());

            p = Start(Keys("Mode Num8 Num3 Num1 Num2 Num3 Num4 Equal"));
            Assert.Contains("SCI", p.Indicators());
            // SCI with 3 digits shows 1234 as 1.23 with exponent 03.
            Assert.Equal("1.23  03", p.Lcd());
        }

        [Fact]
        public void Constants()
        {
            Assert.Equal("299792458.", Start("Inverse", "Num1").Lcd());
            Assert.Equal("3.141592654", Start("Inverse", "Exp").Lcd());
            // A digit typed before the constant is replaced by it, not multiplied.
            Assert.Equal("3.141592654", Start("Num2", "Inverse", "Exp").Lcd());
        }

        [Fact]
        public void ClearKeysAndErrors()
        {
            // Clear drops only the pending 2, so the keys compute 1+3.
            Assert.Equal("4.", Start(Keys("Num1 Add Num2 Clear Num3 Equal")).Lcd());

            var p = Start(Keys("Num1 Divide Num0 Equal"));
            Assert.Equal("-E1-", p.Lcd());
            Assert.Equal("0.", Input(p, "AllClear").Lcd());

            Assert.Equal("-E10-", Start(Keys("Num1 Num0 Num0 Num0 Mode Num1")).Lcd());

            p = Start(Keys("Num5 MemoryIn Mode Num1 Mode Num4 Num7"));
            Assert.Equal(new[] { "M", "BIN" }, p.Indicators());
            // On resets the display and clears M and BIN, leaving only DEG.
            Assert.Equal("0.", Input(p, "On").Lcd());
            Assert.Equal(new[] { "DEG" }, p.Indicators());
        }
    }
}
