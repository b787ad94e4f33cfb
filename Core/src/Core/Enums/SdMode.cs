/*
 * Flag values in which Any sets both the IsSd and IsNotSd bits, giving 3.
 */
using System;

namespace Core.Enums
{
    [Flags]
    public enum SdMode
    {
        IsSd = 0x0001,
        IsNotSd = 0x0002,
        Any = IsSd | IsNotSd,
    }
}
