/*
 * Formats each trace call as one line of local time, trace type, level, the type's full name,
 * method and message, and writes it to the System.Diagnostics trace listeners; TUAMLoggerFactory
 * hands out one shared instance.
 */
using System;

namespace IBM.TUAM.Logging
{
    public enum TraceType
    {
        General,
        Performance,
        SecurityFailure,
        Web
    }

    public enum Level
    {
        Standard,
        Info,
        Error
    }

    /// <summary>
    /// Writes trace lines to the System.Diagnostics trace listeners (configured in web.config).
    /// </summary>
    public class TUAMLogger
    {
        public void Trace(TraceType traceType, Level level, Type type, string methodName, string message)
        {
            // type must not be null, since its FullName is read.
            System.Diagnostics.Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}.{4}: {5}",
                DateTime.Now, traceType, level, type.FullName, methodName, message));
            System.Diagnostics.Trace.Flush();
        }
    }

    public static class TUAMLoggerFactory
    {
        private static readonly TUAMLogger logger = new TUAMLogger();

        public static TUAMLogger Logger
        {
            get { return logger; }
        }
    }
}
