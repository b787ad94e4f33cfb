/*
 * Checks how ValueUtil.GetDisplayValue turns entries and results into the LCD's mantissa and
 * exponent strings, and how InputState maps Buttons to logical Keys through the MODE, INV and hyp
 * prefixes. Some tests set CalcState.BaseNumber, Digit and DisplayDigit and do not restore them.
 * Later tests expect the defaults again, so they depend on the On pressed in the constructor.
 */
using Core;
using Core.Enums;
using Core.Numbers;
using fx995.Enums;
using fx995.Models;
using fx995.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ValueUtil の表示規則と InputState の MODE / INV / hyp の分岐
    /// </summary>
    public class DisplayAndInputStateTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this On runs before each one.
        /// </summary>
        public DisplayAndInputStateTests()
        {
            new Calculator().Input(Keys.On);
        }

        /// <summary>
        /// Builds an entry from keys in the order they were typed and returns what the LCD shows
        /// for it.
        /// </summary>
        static LcdItem Entry(params Keys[] keys)
        {
            var value = new KeyValue();
            value.AddKeys(keys);
            return ValueUtil.GetDisplayValue(value);
        }

        static LcdItem Shown(double value)
        {
            return ValueUtil.GetDisplayValue(new DecimalValue { Value = value });
        }

        [Fact]
        public void EachEntryKindIsShownInItsOwnForm()
        {
            // The first ± follows the mantissa and the second follows the exponent, giving -1.5
            // with exponent -03.
            var dec = Entry(Keys.Num1, Keys.Period, Keys.Num5, Keys.SignChange, Keys.Exp, Keys.Num0, Keys.Num3, Keys.SignChange);
            Assert.Equal("-1.5", dec.Mantissa);
            Assert.Equal("-03", dec.Exponent);
            // An empty entry shows 0. with no sign.
            Assert.Equal("0.", Entry().Mantissa);
            var entry = new KeyValue();
            entry.AddKeys(new[] { Keys.Num1, Keys.Exp, Keys.Num3, Keys.SignChange });
            // Clone must carry the exponent-sign flag that ± sets when typed after EXP.
            Assert.True(((KeyValue)entry.Clone()).IsExponentMinus);

            // A second Fraction key ends the entry with a separator (+1/2/). Stopping after the
            // denominator ends it with a point (+1/2.).
            Assert.Equal("+1/2/", Entry(Keys.Num1, Keys.Fraction, Keys.Num2, Keys.Fraction).Mantissa);
            Assert.Equal("+1/2.", Entry(Keys.Num1, Keys.Fraction, Keys.Num2).Mantissa);
            Assert.Equal("+1'30", Entry(Keys.Num1, Keys.HourMinuteSecond, Keys.Num3, Keys.Num0).Mantissa);

            // The hexadecimal entry keeps its digits as typed and adds a trailing point, with no
            // sign.
            CalcState.BaseNumber = ModeBaseNumbers.Hexadecimal;
            Assert.Equal("1F.", Entry(Keys.Num1, Keys.NumF).Mantissa);
        }

        [Fact]
        public void FixAndSciDigits()
        {
            Assert.Equal("+1234.5", Shown(1234.5).Mantissa);
            // 12345678900 has 11 digits, so it switches to exponent form: +1.23456789 with
            // exponent +10. -1/7 shows ten decimals.
            Assert.Equal("+1.23456789", Shown(12345678900).Mantissa);
            Assert.Equal("+10", Shown(12345678900).Exponent);
            Assert.Equal("-03", Shown(-0.0015).Exponent);
            Assert.Equal("-0.1428571429", Shown(-1 / 7.0).Mantissa);

            // Fix 2 rounds or pads to two decimals (3.14159 gives +3.14, -2 gives -2.00) but still
            // uses exponent form for 12345678900.
            CalcState.Digit = ModeDigits.Fix;
            CalcState.DisplayDigit = 2;
            Assert.Equal("+3.14", Shown(3.14159).Mantissa);
            Assert.Equal("-2.00", Shown(-2).Mantissa);
            Assert.Equal("+10", Shown(12345678900).Exponent);

            // Sci 3 keeps three significant digits, so 1234 is shown as +1.23 with exponent +03.
            CalcState.Digit = ModeDigits.Sci;
            CalcState.DisplayDigit = 3;
            var sci = Shown(1234);
            Assert.Equal("+1.23", sci.Mantissa);
            Assert.Equal("+03", sci.Exponent);
        }

        [Fact]
        public void ValuesOutOfRangeShowErrorMarks()
        {
            // NaN and infinity show -E1-. Magnitudes that are too large or too small (1e100 and
            // -1e-100) show -E2-. Zero is not out of range and shows +0.
            Assert.Equal("-E1-", Shown(double.NaN).Mantissa);
            Assert.Equal("-E1-", Shown(double.PositiveInfinity).Mantissa);
            Assert.Equal("-E2-", Shown(1e100).Mantissa);
            Assert.Equal("-E2-", Shown(-1e-100).Mantissa);
            Assert.Equal("+0.", Shown(0).Mantissa);
            // An ErrorValue shows its own text as the mantissa.
            Assert.Equal("-E10-", ValueUtil.GetDisplayValue(new ErrorValue("-E10-")).Mantissa);
        }

        [Fact]
        public void ModeDigitsSelectModesAndOtherKeysCancelMode()
        {
            var st = new InputState();
            // MODE is accepted but gives no logical key yet; the digit that follows (3) completes
            // ModeHexa.
            Assert.True(st.SetKey(Buttons.Mode));
            Assert.Equal(Keys.None, st.LogicalKey);
            Assert.True(st.SetKey(Buttons.Num3));
            Assert.Equal(Keys.ModeHexa, st.LogicalKey);
            // With no MODE pending, a plain digit is not handled by InputState, so SetKey returns
            // false.
            Assert.False(st.SetKey(Buttons.Num3));

            Assert.True(st.SetKey(Buttons.Mode));
            Assert.True(st.SetKey(Buttons.Period));
            Assert.Equal(Keys.ModeSD, st.LogicalKey);

            // MODE の後の数字以外のキーは MODE を取り消すだけ
            st.SetKey(Buttons.Mode);
            Assert.True(st.SetKey(Buttons.Add));
            Assert.Equal(Keys.None, st.LogicalKey);
            // After the cancel, 4 is an ordinary digit again.
            Assert.False(st.SetKey(Buttons.Num4));

            // MODE 7 / MODE 8 は次の数字を桁数として取る
            st.SetKey(Buttons.Mode);
            st.SetKey(Buttons.Num7);
            // MODE 7 2 gives ModeFix, and the option key Num2 carries the digit count. MODE 8 4
            // does the same for Sci with Num4.
            Assert.True(st.SetKey(Buttons.Num2));
            Assert.Equal(Keys.ModeFix, st.LogicalKey);
            Assert.Equal(Keys.Num2, st.OptionKey);
            st.SetKey(Buttons.Mode);
            st.SetKey(Buttons.Num8);
            st.SetKey(Buttons.Num4);
            Assert.Equal(Keys.ModeSci, st.LogicalKey);
            Assert.Equal(Keys.Num4, st.OptionKey);
        }

        [Fact]
        public void InverseHyperbolicAndClearBranches()
        {
            var st = new InputState();
            st.SetKey(Buttons.Inverse);
            Assert.True(st.InInverse);
            // INV toggles, so a second press turns it off.
            st.SetKey(Buttons.Inverse);
            Assert.False(st.InInverse);

            Assert.True(st.SetKey(Buttons.Hyperbolic));
            Assert.True(st.InHyperbolic);
            // Clear gives Keys.C and also drops the pending hyp.
            Assert.True(st.SetKey(Buttons.Clear));
            Assert.Equal(Keys.C, st.LogicalKey);
            Assert.False(st.InHyperbolic);

            // 16進数では hyp は数字 C のキー: InputState は扱わない
            CalcState.BaseNumber = ModeBaseNumbers.Hexadecimal;
            Assert.False(st.SetKey(Buttons.Hyperbolic));

            // Outside SD, AC gives Keys.Ac even in hexadecimal. After MODE . (SD), SetKey returns
            // false.
            Assert.True(st.SetKey(Buttons.AllClear));
            Assert.Equal(Keys.Ac, st.LogicalKey);
            // SD モードでは AC は辞書へ (INV AC が SAC)
            st.SetKey(Buttons.Mode);
            st.SetKey(Buttons.Period);
            Assert.False(st.SetKey(Buttons.AllClear));
        }
    }
}
