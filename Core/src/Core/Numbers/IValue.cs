/*
 * Contract for calculator numbers. Each one carries a number type and an angle unit, provides
 * arithmetic that returns an IValue, and supports sign change and clearing in place.
 */
using Core.Enums;

namespace Core.Numbers
{
    public interface IValue
    {
        NumberTypes NumberType { get; }

        Angles Angle { get; }
        
        IValue Add(IValue val);

        IValue Subtract(IValue val);

        IValue Multiply(IValue val);

        IValue Divide(IValue val);

        IValue XPowerY(IValue val);
        
        bool IsMinus { get; }

        /// <summary>
        /// Exposes the number as a double, which OpeUtil.XPowerY reads to pass to Math.Pow.
        /// </summary>
        double Value { get; }

        void SignChange();

        void Clear();

        IValue Clone();

        bool InExponent { get; set; }
        
        int KakkoLevel { get; set; }
    }
}
