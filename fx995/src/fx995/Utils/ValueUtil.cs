/*
 * Formats calculator values into the two LCD strings, mantissa and exponent. GetDisplayValue
 * dispatches on the value's runtime type. Computed decimal values are first checked for NaN,
 * infinity and range, then formatted by digit mode (Fix, Sci or free) and number base. Values
 * still being keyed in are rebuilt from their key buffer, so the display mirrors what was typed.
 * All formatting reads the shared CalcState settings (base, digit mode, display digits, culture
 * and limits), so the same value can render differently when those change. Most paths append a
 * decimal point when the text has none.
 */
using System;
using System.Linq;
using System.Text;

using Core;

using Core.Converters;

using Core.Enums;

using Core.Numbers;

using Core.Registers;



namespace fx995.Utils

{

    public static class ValueUtil

    {

        public static LcdItem GetDisplayValue(this IValue val)

        {

            if (val is DecimalValue)

            {

                return GetDecimalDisplayValue((DecimalValue)val);

            }

            else if (val is FractionValue)

            {

                return GetFractionDisplayValue((FractionValue)val);

            }

            else if (val is KeyValue)

            {

                return GetKeyDisplayValue((KeyValue)val);

            }

            else if (val is SixtyValue)

            {

                return GetSixtyDisplayValue((SixtyValue)val);

            }

            else if (val is ErrorValue)

            {

                return GetErrorDisplayValue((ErrorValue)val);

            }

            else

            {

                // Any other IValue type has no display format here and throws.
                throw new NotImplementedException();

            }

        }



        public static LcdItem GetDecimalDisplayValue(DecimalValue val)

        {

            // Inf or NaN

            if (double.IsNaN(val.Value) || double.IsInfinity(val.Value))

            {

                return new LcdItem

                {

                    Mantissa = "-E1-",

                    Exponent = ""

                };

            }



            double absVal = Math.Abs(val.Value);

            // double.Epsilon is the smallest positive double, so zero skips the range check and
            // never shows -E2-.
            if (absVal > double.Epsilon)

            {

                // too big or too small

                if (absVal >= CalcState.MaxValue || absVal <= CalcState.MinValue)

                {

                    return new LcdItem

                    {

                        Mantissa = "-E2-",

                        Exponent = ""

                    };

                }

            }



            // mode check

            if (CalcState.BaseNumber == ModeBaseNumbers.Decimal)

            {

                // Fix and Sci modes apply only in decimal base; other bases go straight to base
                // conversion below.
                switch (CalcState.Digit)

                {

                    case ModeDigits.Fix:

                        // Example: in Fix mode, 12345678901 is at least 1e10 and shows in free
                        // scientific form, with mantissa +1.23456789 and exponent +10.
                        if (Math.Abs(val.Value) >= 10000000000)

                        {

                            return Sci(val.Value, 0);

                        }

                        return Fix(val.Value);

                    case ModeDigits.Sci:

                        // Sci shows DisplayDigit significant digits, hence one fewer decimal
                        // place. With DisplayDigit 3, 12345 uses format 0.00e+00, giving mantissa
                        // +1.23 and exponent +04. DisplayDigit 1 passes 0, which Sci treats as
                        // free format.
                        return Sci(val.Value, (CalcState.DisplayDigit) - 1);

                    case ModeDigits.None:

                        break;

                }

                // Free mode switches to scientific form only for nonzero values of at least 1e10
                // or below 0.01. For example, 0.005 becomes mantissa +5. and exponent -03.
                if (IsNeedSciMode(val.Value))

                {

                    return Sci(val.Value, 0);

                }



                // Values in the normal range use the decimal branch of the base formatter, which
                // prints the value's own string form with a sign.
                return GetDisplayValueAsBaseNumber(val);

            }

            else

            {

                return GetDisplayValueAsBaseNumber(val);

            }

        }



        public static LcdItem GetFractionDisplayValue(FractionValue val)

        {

            // Computed fractions show the value's own string form, with no exponent.
            return new LcdItem

            {

                Mantissa = val.ToString(),

                Exponent = ""

            };

        }



        public static LcdItem GetKeyDisplayValue(KeyValue val)

        {

            // Values still being typed are shown from their raw key buffer, not from a computed
            // number.
            var keyBuffer = val.GetKeyBuffer();

            switch (val.NumberType)

            {

                case NumberTypes.Binary:

                case NumberTypes.Octal:

                case NumberTypes.HexaDecimal:

                    // Non-decimal bases show the typed digits without a sign, with a trailing
                    // point appended.
                    string mantissa = XRegister.Key2Number(keyBuffer);

                    if (!mantissa.Contains("."))

                    {

                        mantissa += ".";

                    }



                    return new LcdItem

                    {

                        Mantissa = mantissa,

                        Exponent = ""

                    };



                case NumberTypes.SixtyDecimal:



                    // Each segment that Slice yields for the hour-minute-second key is converted
                    // separately. The segments are joined with apostrophes and signed from
                    // IsMinus, so segments 12 and 30 give +12'30.
                    var keisans = keyBuffer.Slice(Keys.HourMinuteSecond);

                    var numbers = new System.Collections.Generic.List<string>();

                    foreach (var k in keisans)

                    {

                        numbers.Add(XRegister.Key2Number(k));

                    }

                    string mantis = (val.IsMinus ? "-" : "+") + string.Join("'", numbers);

                    return new LcdItem

                    {

                        Mantissa = mantis,

                        Exponent = ""

                    };



                case NumberTypes.Fraction:

                    var hikuki = keyBuffer.Slice(Keys.Fraction);

                    var numbers2 = new System.Collections.Generic.List<string>();

                    foreach (var k in hikuki)

                    {

                        numbers2.Add(XRegister.Key2Number(k));

                    }

                    // A buffer that ends in the Fraction key shows a trailing slash for the part
                    // still to come; otherwise a point ends it, as in +1/2.
                    string mantis2 = (val.IsMinus ? "-" : "+") + string.Join("/", numbers2) + ((keyBuffer.Last() == Keys.Fraction) ? "/" : ".");

                    return new LcdItem

                    {

                        Mantissa = mantis2,

                        Exponent = ""

                    };



                case NumberTypes.Decimal:



                    // With nothing typed yet, the display still reads zero.
                    if (keyBuffer.Count == 0)

                    {

                        return new LcdItem

                        {

                            Mantissa = "0.",

                            Exponent = ""

                        };

                    }

                    var fractions = keyBuffer.Slice(Keys.Exp);

                    // The sign comes from the parity of sign-change presses in the mantissa
                    // segment: three presses give -, two give +.
                    var minusSignCount = fractions.First().Count(m => m == Keys.SignChange);

                    var mant = (minusSignCount % 2 == 1 ? "-" : "+") + XRegister.Key2Number(fractions.First());

                    if (!mant.Contains("."))

                    {

                        mant += ".";

                    }



                    string exp = "";

                    string expStr = null;

                    var lastKeys = fractions.Last();

                    // expStr stays null without an Exp key, so no exponent is shown. When Slice
                    // yields only one segment, the empty text pads to 00.
                    if (keyBuffer.Contains(Keys.Exp))

                    {

                        expStr = fractions.Count() > 1 ? XRegister.Key2Number(lastKeys) : "";

                    }

                    if (expStr != null)

                    {

                        var exponentMinusSignCount = lastKeys.Count(m => m == Keys.SignChange);

                        // Exponent digits are left-padded to two, so 5 becomes +05. An odd count
                        // of sign changes in the last segment makes it -05.
                        exp = (exponentMinusSignCount % 2 == 1 ? "-" : "+") + expStr.PadLeft(2, '0');

                    }



                    return new LcdItem

                    {

                        Mantissa = mant,

                        Exponent = exp

                    };



                default:

                    throw new NotImplementedException();

            }

        }



        public static LcdItem GetSixtyDisplayValue(SixtyValue val)

        {

            return new LcdItem

            {

                Mantissa = val.ToString(),

                Exponent = ""

            };

        }



        public static LcdItem GetErrorDisplayValue(ErrorValue val)

        {

            // Errors show their Info text in the mantissa field.
            return new LcdItem

            {

                Mantissa = val.Info,

                Exponent = ""

            };

        }



        private static LcdItem GetDisplayValueAsBaseNumber(DecimalValue val)

        {

            string mantissa = string.Empty;

            string exponent = string.Empty;

            // BitConv supplies binary, octal and hexadecimal without a sign. Only decimal gets an
            // explicit sign and, when the value reports InExponent, a 00 exponent.
            switch (CalcState.BaseNumber)

            {

                case ModeBaseNumbers.Binary:

                    mantissa = BitConv.ToBinary(val.Value);

                    break;

                case ModeBaseNumbers.Octal:

                    mantissa = BitConv.ToOctal(val.Value);

                    break;

                case ModeBaseNumbers.Decimal:

                    mantissa = AddPlusSign(val.ToString());

                    exponent = val.InExponent ? "00" : "";

                    break;

                case ModeBaseNumbers.Hexadecimal:

                    mantissa = BitConv.ToHexa(val.Value);

                    break;

            }

            // Guarantees a point in every base, so an integer such as 101 reads 101.
            if (!mantissa.Contains("."))

            {

                mantissa += ".";

            }



            return new LcdItem

            {

                Mantissa = mantissa,

                Exponent = exponent

            };

        }



        private static bool IsNeedSciMode(double val)

        {

            double absVal = Math.Abs(val);

            // Zero stays in normal form even though it is below the 0.01 threshold.
            if (absVal < double.Epsilon)

            {

                return false;

            }

            if (absVal >= 10000000000)

            {

                return true;

            }

            if (absVal < 0.01)

            {

                return true;

            }

            return false;

        }



        private static LcdItem Sci(double val, int displayDigit)

        {

            string format = string.Empty;

            if (displayDigit == 0)

            {

                // A digit count of 0 means free format: up to nine decimal places, with trailing
                // zeros dropped.
                format = "0.#########";

            }

            else

            {

                format = "0." + Repeat("0", displayDigit);

            }

            format += "e+00";

            // Splitting at the e separates the mantissa text from a signed exponent of at least
            // two digits, such as +04.
            var valArray = val.ToString(format, CalcState.DefaultCulture).Split('e');



            var mant = AddPlusSign(valArray[0]);



            return new LcdItem

            {

                Mantissa = mant,

                Exponent = valArray[1]

            };

        }



        private static LcdItem Fix(double val)

        {

            // Fix always shows DisplayDigit decimal places. With DisplayDigit 2, 3.14159 rounds to
            // +3.14 and -2 becomes -2.00.
            string format = "0." + Repeat("0", CalcState.DisplayDigit);

            string mant = AddPlusSign(val.ToString(format, CalcState.DefaultCulture));



            return new LcdItem

            {

                Mantissa = mant,

                Exponent = ""

            };

        }



        public static string Repeat(string val, int num)

        {

            var builder = new StringBuilder();

            // A count of zero or less returns an empty string.
            for (int i = 0; i < num; i++)

            {

                builder.Append(val);

            }

            return builder.ToString();

        }



        private static string AddPlusSign(string val)

        {

            string mantissa = val;

            // Text that starts with a minus keeps it, and anything else gets a leading plus. Text
            // without a point gets one appended, so 5 becomes +5.
            if (val.Substring(0, 1) != "-")

            {

                mantissa = "+" + mantissa;

            }

            if (!val.Contains("."))

            {

                mantissa += ".";

            }

            return mantissa;

        }

    }



    /// <summary>
    /// Mantissa is the main digit field, and Exponent is the small exponent field, empty when none
    /// is shown.
    /// </summary>
    public class LcdItem

    {

        public string Mantissa;

        public string Exponent;

    }

}
