using Core.Enums;
using System;

namespace Core.Numbers
{
    /// <summary>エラー状態用の値</summary>
    public class ErrorValue : IValue
    {
        public ErrorValue()
        {
        }

        public ErrorValue(string info)
        {
            Info = info;
        }

        public string Info { get; private set; }

        public Angles Angle => Angles.Degree;

        public bool InExponent { get; set; }
        public bool IsMinus => false;
        public int KakkoLevel { get; set; }

        public NumberTypes NumberType => NumberTypes.Decimal;

        public double Value => 0;

        public IValue Add(IValue val)
        {
            return new ErrorValue("-E01-");
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Info is not copied: the clone gets its own code instead.
        /// </summary>
        public IValue Clone()
        {
            return new ErrorValue("-E02-");
        }

        public IValue Divide(IValue val)
        {
            return new ErrorValue("-E03-");
        }

        public IValue Multiply(IValue val)
        {
            return new ErrorValue("-E04-");
        }

        public void SignChange()
        {
        }

        public IValue Subtract(IValue val)
        {
            return new ErrorValue("-E05-");
        }

        public IValue XPowerY(IValue val)
        {
            return new ErrorValue("-E06-");
        }
    }
}
