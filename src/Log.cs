using System.Diagnostics;

namespace com.sap.nw.nwbc.util.trace
{
    public static class Log
    {
        /// <summary>
        /// Joins the parts into one line and writes it as an error to System.Diagnostics.Trace.
        /// </summary>
        public static void Error(object[] parts)
        {
            Trace.TraceError(string.Concat(parts));
        }
    }
}
