using System;
using IBM.TUAM.Logging;

namespace IBM.TUAM.Common
{
    /// <summary>
    /// Trace helpers over the TUAM logger.
    /// </summary>
    public static class Trace
    {
        public static void Write(Type type, string methodName, string message)
        {
            TUAMLoggerFactory.Logger.Trace(TraceType.General, Level.Info, type, methodName, message);
        }

        public static void Write(TraceType traceType, Level level, Type type, string methodName, string format, params object[] args)
        {
            TUAMLoggerFactory.Logger.Trace(traceType, level, type, methodName, string.Format(format, args));
        }

        /// <summary>
        /// Writes a message of a message class (bundle) with its key, and the exception when there is one.
        /// </summary>
        public static void WriteMessages(TraceType traceType, Level level, Type type, string methodName, string bundleName,
            string message, Exception exception, string messageKey, params object[] args)
        {
            string text = string.Format("{0}[{1}] {2}", bundleName, messageKey,
                (args == null || args.Length == 0) ? message : string.Format(message, args));
            if (exception != null)
            {
                text += Environment.NewLine + exception;
            }
            TUAMLoggerFactory.Logger.Trace(traceType, level, type, methodName, text);
        }
    }
}
