/*
 * Sends text to Logger, writing to file only or to file and database, and switching to error
 * logging whenever an exception is passed.
 */
using System;
using PrineMex.Logging;

namespace PrineMex.LECServiceAgent.Extensions;

public static class LoggerExtensions
{
    public static void Log(string text, Exception? ex = null, LogLevel logLevel = LogLevel.All,
        LogSection logSection = LogSection.Service, bool logToDb = false)
    {
        var loggingType = logToDb ? LoggingType.File | LoggingType.Database : LoggingType.File;
        if (ex == null)
        {
            Logger.LogSection(logSection, logLevel, text, 
                loggingType);
        }
        else
        {
            // The caller's logLevel is dropped here, so any exception is logged at Error.
            Logger.LogSection(logSection, LogLevel.Error, ex, 
                text, loggingType);
        }
    }

    /// <summary>
    /// Logs an information line of the cloud link, under the source's type name.
    /// </summary>
    public static void LogInformation(this object source, string text) =>
        Log($"{source?.GetType().Name}: {text}", null, LogLevel.Info, LogSection.Lec);
}
