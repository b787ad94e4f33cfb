/*
 * Contract for a two-operand operation with a Sequence value and an Execute method that combines
 * both values.
 */
using System;
using Core.Numbers;

namespace Core.Opes
{
    public interface IOperation
    {
        Int32 Sequence { get; }

        IValue Execute(IValue val1, IValue val2);
    }
}
