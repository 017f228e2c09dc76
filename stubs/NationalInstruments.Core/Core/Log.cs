// Stand-in for the host's internal error log.
using System.Diagnostics;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Reports internal errors to the trace listeners.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Reports an internal error with its code.
        /// </summary>
        public static void ReportErrorInternal(uint errorCode, string message)
        {
            Trace.TraceError("{0}: {1}", errorCode, message);
        }
    }
}
