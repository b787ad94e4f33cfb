/*
 * Contract for a function that maps one IValue to a resulting IValue.
 */
using Core.Numbers;

namespace Core.Funcs
{
    public interface IFunction
    {
        IValue Execute(IValue value);
    }
}
