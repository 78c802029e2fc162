using System;
using System.Diagnostics;

namespace SELMERIA.Systems.Util
{
    /// <summary>
    /// Trace writer used in a using block around a method body; every line goes to
    /// System.Diagnostics.Trace.
    /// </summary>
    public class MxTrace : IDisposable
    {
        public void WriteInfoLine(String aMsg)
        {
            Trace.TraceInformation(aMsg);
        }

        public void WriteWarningLine(String aMsg)
        {
            Trace.TraceWarning(aMsg);
        }

        public void WriteErrorLine(String aMsg)
        {
            Trace.TraceError(aMsg);
        }

        public void Dispose()
        {
        }
    }
}
