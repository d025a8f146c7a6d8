using System;

namespace PrineMex.Logging
{
    /// <summary>
    /// The section logger as a service, for classes that get their logging injected.
    /// </summary>
    public interface ILogging
    {
        void LogSection(LogSection section, LogLevel level, string message);
        void LogSection(LogSection section, LogLevel level, Exception exception, string message);
        bool ShouldBeLogged(LogSection section, LogLevel level);
    }

    /// <summary>
    /// Writes through the static <see cref="Logger"/>.
    /// </summary>
    public class DefaultLogging : ILogging
    {
        public void LogSection(LogSection section, LogLevel level, string message) => Logger.LogSection(section, level, message);

        public void LogSection(LogSection section, LogLevel level, Exception exception, string message) => Logger.LogSection(section, level, exception, message);

        public bool ShouldBeLogged(LogSection section, LogLevel level) => Logger.ShouldBeLogged(section, level);
    }
}
