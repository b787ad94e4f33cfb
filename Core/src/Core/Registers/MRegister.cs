/*
 * Keeps one memory value that starts as a zero DecimalValue. Store, Swap and GetValue go through
 * Clone, so the register keeps and hands out cloned values rather than the caller's object. Add
 * and Subtract replace the value with whatever the held value's own arithmetic returns.
 */
using Core.Numbers;

namespace Core.Registers
{
    public class MRegister
    {
        /// <summary>
        /// 変数M
        /// </summary>

        IValue _value;

        public MRegister()
        {
            Clear();
        }
        
        public void Clear()
        {
            _value = new DecimalValue { Value = 0 };
        }

        public void Store(IValue val)
        {
            _value = val.Clone();
        }

        public void Add(IValue val)         
        {
            _value = _value.Add(val);
        }

        public void Subtract(IValue val)
        {
            _value = _value.Subtract(val);
        }

        /// <summary>
        /// 値を交換
        /// </summary>
        /// <param name="val"></param>
        public IValue Swap(IValue val)
        {
            var ret = _value.Clone();
            _value = val.Clone();
            return ret;
        }

        /// <summary>
        /// 保持している値の取得
        /// </summary>
        public IValue GetValue()
        {
            return _value.Clone();
        }
    }
}
