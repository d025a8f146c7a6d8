namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// The older static logging entry point: writes through <see cref="Logger"/>. DBG goes to the
    /// debug log, LogToFile to the general file log.
    /// </summary>
    public static class Logging
    {
        public static bool ShouldBeLogged(LogSection section, LogLevel level) => Logger.ShouldBeLogged(section, level);

        /// <summary>
        /// Whether the section's debug logging is switched on.
        /// </summary>
        public static bool ShouldBeLogged(LogSection section) => Logger.ShouldBeLogged(section, LogLevel.Debug);

        public static void LogSection(LogSection section, LogLevel level, string message) => Logger.LogSection(section, level, message);

        public static void LogSection(LogSection section, LogLevel level, Exception e, string message) => Logger.LogSection(section, level, e, message);

        public static void LogSection(LogSection section, LogLevel level, IHasLoggingDescription asset, string message) => Logger.LogSection(section, level, asset, message);

        public static void LogSection(LogSection section, LogLevel level, IHasLoggingDescription asset, Exception e, string message) => Logger.LogSection(section, level, asset, e, message);

        public static void DBG(string message) => Logger.DBG(message);

        public static void DBG(Exception e) => Logger.DBG(e);

        public static void DBG(Exception e, string message) => Logger.DBG(e, message);

        public static void DBG(IHasLoggingDescription asset, string message) => Logger.DBG(asset, null, message);

        public static void DBG(IHasLoggingDescription asset, Exception e, string message) => Logger.DBG(asset, e, message);

        public static void LogToFile(string message) => Logger.Info(message);

        public static void LogToFile(Exception e, string message) => Logger.Info(e, message);

        public static void LogToFile(IHasLoggingDescription asset, string message) => Logger.Info(asset, null, message);

        public static void LogToFile(IHasLoggingDescription asset, Exception e, string message) => Logger.Info(asset, e, message);

        public static void Debug(string message) => Logger.Debug(message);

        public static void Info(string message) => Logger.Info(message);

        public static void Warn(string message) => Logger.Warn(message);

        public static void Error(string message) => Logger.Error(message);

        public static void Error(string message, Exception e) => Logger.Error(message, e);
    }
}
