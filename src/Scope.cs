using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace com.sap.nw.nwbc.util.trace
{
    public static class Scope
    {
        /// <summary>
        /// Names the method skip frames above the caller as Type.Method: Current(0) is the caller
        /// itself, Current(1) the code that called it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Current(int skip)
        {
            var method = new StackFrame(skip + 1).GetMethod();
            if (method == null)
            {
                return "?";
            }
            return method.DeclaringType?.Name + "." + method.Name;
        }
    }
}
