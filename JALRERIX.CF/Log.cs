/*
 * Wraps one NLog logger named "JALRERIX.CF" in static methods for error and debug messages, and
 * Dispose flushes whatever NLog still holds in buffered targets.
 */
using NLog;

namespace JALRERIX.CF
{
    /// <summary>
    /// 日志，写入NLog
    /// </summary>
    public static class Log
    {
        private static readonly Logger _logger = LogManager.GetLogger("JALRERIX.CF");

        public static void NLogError(string message)
        {
            _logger.Error(message);
        }

        public static void NLogDebug(string message)
        {
            _logger.Debug(message);
        }

        /// <summary>
        /// 把缓存的日志写出
        /// </summary>
        public static void Dispose()
        {
            LogManager.Flush();
        }
    }
}
