/*
 * Process-wide calculator settings held in static members and shared by every Calculator instance:
 * angle unit, number base, display format, statistics flag and value limits.
 */
using System.Globalization;
using Core.Enums;

namespace Core
{
    /// <summary>
    /// 計算機の制御情報
    /// </summary>
    public static class CalcState
    {
        /// <summary>
        /// 最大表示桁数
        /// </summary>
        public const int MaxDigit = 10;

        /// <summary>
        /// １６進数の最大桁数
        /// </summary>
        public const int MaxDigitHex = 8;

        public static ModeAngles Angle { get; set; } = ModeAngles.Degree;
        public static ModeBaseNumbers BaseNumber { get; set; } = ModeBaseNumbers.Decimal;
        public static ModeDigits Digit { get; set; } = ModeDigits.None;
        /// <summary>
        /// Digit count taken from the option key of Fix or Sci; ModeReset sets it back to 0.
        /// </summary>
        public static int DisplayDigit = 0;
        public static bool IsSD { get; set; } = false;
        public static double MaxValue = 1.0E+100;
        public static double MinValue = 1.0E-100;

        public static CultureInfo DefaultCulture = new CultureInfo("ja-JP");
    }
}
