using System;
using NLog;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Logging with the name of the calling action as prefix.
    /// </summary>
    public static class LoggerExtensions
    {
        public static void Log(this Logger logger, string message, string callerName)
        {
            logger.Info(callerName + ": " + message);
        }

        public static void Log(this Logger logger, Exception exception, string message, string callerName)
        {
            logger.Error(exception, callerName + ": " + message);
        }
    }
}
