/*
 * Plain exception type offering only the standard parameterless and message constructors.
 */
using System;

namespace Core
{
    public class LimitOverException:Exception
    {
        public LimitOverException()
            :base()
        { }

        public LimitOverException(string msg)
            :base(msg)
        { }
    }
}
