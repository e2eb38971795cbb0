using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using com.sap.nw.nwbc.util.trace;

namespace com.sap.nw.nwbc.util
{
    /// <summary>
    /// Traces entering a method when created and leaving it when disposed:
    /// using (new Footprint()) { ... }
    /// </summary>
    public class Footprint : IDisposable
    {
        private readonly string _method;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Footprint()
        {
            _method = Scope.Current(1);
            Trace.WriteLine("Enter " + _method);
        }

        public void Dispose()
        {
            Trace.WriteLine("Leave " + _method);
        }
    }
}
