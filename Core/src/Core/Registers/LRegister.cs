/*
 * A last-in, first-out stack of pending value and operator pairs. PushValue only forwards to Push,
 * and the Conditional attribute drops calls to Dump unless DEBUG is defined.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Registers
{
    public class LRegister : Stack<ValueOperation>
    {
        public void PushValue(ValueOperation vo)
        {
            Push(vo);
        }

        /// <summary>
        /// スタックのダンプ
        /// </summary>
        [Conditional("DEBUG")]
        private void Dump()
        {
            foreach (var vo in ToArray())
            {
                if (vo.Value == null)
                {
                    string.Format("(null), {0}", vo.Operation);
                }
                else
                {
                    string.Format("{0}, {1}", vo.Value.Value, vo.Operation);
                }
            }
        }
    }
}
