using Core.Enums;
using Core.Numbers;

namespace Core.Registers
{
    /// <summary>
    /// XRegisterの値とL行の数値を保持したもの
    /// </summary>
    public class ValueOperation
    {
        /// <summary>
        /// 入力値
        /// </summary>
        public IValue Value;

        /// <summary>
        /// 演算値
        /// </summary>
        public Keys Operation;

        public override string ToString()
        {
            // Reads Value.Value without a null check, unlike LRegister.Dump.
            return string.Format("{0}, {1}", Value.Value, Operation);
        }
    }
}
