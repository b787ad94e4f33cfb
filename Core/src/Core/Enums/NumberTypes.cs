/*
 * Names the representation kinds an IValue reports through its NumberType property.
 */
using System;

namespace Core.Enums
{
    public enum NumberTypes
    {
        Binary,
        Octal,
        Decimal,
        HexaDecimal,
        SixtyDecimal,
        Fraction,
    }
}
