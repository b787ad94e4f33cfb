/*
 * A flag set of number bases in which each base has its own bit, so modes can be combined.
 */
using System;

namespace Core.Enums
{
    [Flags]
    public enum ModeBaseNumbers
    {
        Binary = 1,
        Octal = 2,
        Decimal = 4,
        Hexadecimal = 8,
        /// <summary>
        /// Combined masks are bitwise ORs, e.g. DecHex is 4 | 8 = 12.
        /// </summary>
        BinOctHex = Binary | Octal | Hexadecimal,
        OctDecHex = Octal | Decimal | Hexadecimal,
        DecHex = Decimal | Hexadecimal,
        All = Binary | Decimal | Octal | Hexadecimal,
    }
}
