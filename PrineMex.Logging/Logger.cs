using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using log4net.Core;

namespace PrineMex.Logging
{
    /// <summary>
    /// The service's log writer, over log4net. Every <see cref="LogSection"/> writes to its own logger
    /// "PrineMex.Logging.&lt;Section&gt;", so the log4net configuration (Log4Net.config) decides per section
    /// which levels are written; the section-less methods write to "PrineMex.Logging.Logger".
    /// </summary>
    public static partial class Logger
    {
        private const string LoggerNamePrefix = "PrineMex.Logging.";

        private static readonly ILog GeneralLog = LogManager.GetLogger(typeof(Logger));
        private static readonly ConcurrentDictionary<LogSection, ILog> SectionLogs = new ConcurrentDictionary<LogSection, ILog>();
        private static readonly ConcurrentDictionary<LogSection, string> LastMessages = new ConcurrentDictionary<LogSection, string>();

        /// <summary>
        /// log4net writes nothing until it is configured: when the host has loaded no configuration,
        /// entries go to the console.
        /// </summary>
        public static void Initialize()
        {
            var repository = LogManager.GetRepository(typeof(Logger).Assembly);
            if (!repository.Configured)
                BasicConfigurator.Configure(repository);
        }

        /// <summary>
        /// True when the configuration writes entries of this level for this section.
        /// </summary>
        public static bool ShouldBeLogged(LogSection section, LogLevel level)
        {
            return SectionLog(section).Logger.IsEnabledFor(ToLevel(level));
        }

        /// <summary>
        /// Without a message, the name of the calling member is written.
        /// </summary>
        public static void LogSection(LogSection id, LogLevel level, [CallerMemberName] string message = "", LoggingType loggingType = LoggingType.File)
        {
            WriteSection(id, ToLevel(level), message, null, loggingType);
        }

        public static void LogSection(LogSection id, LogLevel level, Exception exception, string message = null, LoggingType loggingType = LoggingType.File)
        {
            WriteSection(id, ToLevel(level), message ?? exception?.Message, exception, loggingType);
        }

        // The asset overloads are generic so that a null in the asset/exception place still picks the
        // exception overload instead of being ambiguous.
        public static void LogSection<TAsset>(LogSection id, LogLevel level, TAsset asset, string message, LoggingType loggingType = LoggingType.File)
            where TAsset : IHasLoggingDescription
        {
            WriteSection(id, ToLevel(level), Describe(asset, message), null, loggingType);
        }

        public static void LogSection<TAsset>(LogSection id, LogLevel level, TAsset asset, Exception exception, string message = null, LoggingType loggingType = LoggingType.File)
            where TAsset : IHasLoggingDescription
        {
            WriteSection(id, ToLevel(level), Describe(asset, message ?? exception?.Message), exception, loggingType);
        }

        /// <summary>
        /// Writes the entry even when the section is configured quieter than the level: it is then
        /// written at the section's own level.
        /// </summary>
        public static void AlwaysLogSection(LogSection section, LogLevel level, string message, LoggingType loggingType = LoggingType.File)
        {
            var logger = SectionLog(section).Logger;
            var log4NetLevel = ToLevel(level);
            if (!logger.IsEnabledFor(log4NetLevel) && logger is log4net.Repository.Hierarchy.Logger hierarchyLogger && hierarchyLogger.EffectiveLevel != null)
                log4NetLevel = hierarchyLogger.EffectiveLevel;
            WriteSection(section, log4NetLevel, message, null, loggingType);
        }

        /// <summary>
        /// Writes only the exception's message after the text, not the exception with its stack trace.
        /// </summary>
        public static void LogSectionWithoutAnyStackTrace(LogSection section, LogLevel level, Exception exception, string message, LoggingType loggingType = LoggingType.File)
        {
            var text = exception == null ? message : $"{message} {exception.GetType().Name}: {exception.Message}";
            WriteSection(section, ToLevel(level), text, null, loggingType);
        }

        public static void Info(string message) => GeneralLog.Info(message);

        public static void Info(Exception exception) => GeneralLog.Info(exception?.Message, exception);

        public static void Info(Exception exception, string message) => GeneralLog.Info(message, exception);

        public static void Info(IHasLoggingDescription asset, Exception exception, string message = null) => GeneralLog.Info(Describe(asset, message ?? exception?.Message), exception);

        /// <summary>
        /// Debug entries of the service (the section-less counterpart of LogSection at Debug level).
        /// </summary>
        public static void DBG(string message) => GeneralLog.Debug(message);

        public static void DBG(Exception exception) => GeneralLog.Debug(exception?.Message, exception);

        public static void DBG(Exception exception, string message) => GeneralLog.Debug(message, exception);

        public static void DBG(IHasLoggingDescription asset, Exception exception, string message = null) => GeneralLog.Debug(Describe(asset, message ?? exception?.Message), exception);

        public static void Debug(string message) => GeneralLog.Debug(message);

        public static void Warn(string message) => GeneralLog.Warn(message);

        public static void Error(string message) => GeneralLog.Error(message);

        public static void Error(Exception exception) => GeneralLog.Error(exception?.Message, exception);

        public static void Error(string message, Exception exception) => GeneralLog.Error(message, exception);

        private static void WriteSection(LogSection section, Level level, string message, Exception exception, LoggingType loggingType)
        {
            var logger = SectionLog(section).Logger;
            if (!logger.IsEnabledFor(level))
                return;

            if (loggingType.HasFlag(LoggingType.NoDuplicates))
            {
                if (LastMessages.TryGetValue(section, out var last) && last == message)
                    return;
                LastMessages[section] = message;
            }

            if (loggingType.HasFlag(LoggingType.File))
                logger.Log(typeof(Logger), level, message, exception);

            if (loggingType.HasFlag(LoggingType.ConsoleOnly))
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level.Name} [{section}] {message}");
                if (exception != null)
                    Console.WriteLine(exception);
            }
        }

        private static ILog SectionLog(LogSection section)
        {
            return SectionLogs.GetOrAdd(section, s => LogManager.GetLogger(typeof(Logger).Assembly, LoggerNamePrefix + s));
        }

        private static Level ToLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Error: return Level.Error;
                case LogLevel.Warning: return Level.Warn;
                case LogLevel.Info: return Level.Info;
                case LogLevel.Debug: return Level.Debug;
                default: return Level.Trace;
            }
        }

        private static string Describe(IHasLoggingDescription asset, string message)
        {
            return asset == null ? message : $"[{asset.LoggingDescription}] {message}";
        }
    }
}
