namespace PrineMex.Logging
{
    public static partial class Logger
    {
        /// <summary>An exception with no message of its own (its message is written).</summary>
        public static void LogSection(LogSection id, LogLevel level, Exception exception, LoggingType loggingType)
        {
            LogSection(id, level, exception, null, loggingType);
        }
    }
}
