/*
 * Implements the Rebex ILogWriter interface by passing each Rebex client log entry to a log4net
 * logger named "MailingLogger". Both Write overloads go through MessageLog. MessageLog builds a
 * single line from the object id, the area and the message, and chooses the log4net method to call
 * from the Rebex level.
 */
namespace PrineMex.BL.Helpdesk;

using System;

using Rebex;
using log4net;

/// <summary>
/// This class implements a logging system for the imap connections embeded in the code. The logging is done using Log4Net
/// </summary>
public class MailingLogWriter : ILogWriter
{
    //Select the level of the logger. Matches the rebex settings.
    private LogLevel _level;
    /// <summary>
    /// Every instance writes to the same named log4net logger.
    /// </summary>
    private readonly ILog logger = LogManager.GetLogger("MailingLogger");
    public MailingLogWriter()
    {
    }

    public void Info(string text)
    {
        logger.Info(text);
    }

    public void Debug(string message)
    {
        logger.Debug(message);
    }

    public void Warn(string message)
    {
        logger.Warn(message);
    }

    public void Error(string message)
    {
        logger.Error(message);
    }

    /// <summary>
    /// The value is only stored and read back here; MessageLog does not consult it.
    /// </summary>
    public LogLevel Level { get => _level; set => _level = value; }

    public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
    {
        MessageLog(level, objectId, area, message);
    }

    /// <summary>
    /// The buffer, offset and length are ignored, so no payload bytes reach the log.
    /// </summary>
    public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
    {
        MessageLog(level, objectId, area, message);
    }

    private void MessageLog(LogLevel level, int objectId, string area, string message)
    {
        // A level that has no case below is dropped without being logged.
        switch (level)
        {
            case LogLevel.Debug:
                Debug($"ObjectId: {objectId} Area: {area}  Message: {message}");
                break;
            case LogLevel.Info:
                Info($"ObjectId: {objectId} Area: {area}  Message: {message}");
                break;
            case LogLevel.Error:
                Error($"ObjectId: {objectId} Area: {area}  Message: {message}");
                break;
            case LogLevel.Verbose:
                Warn($"ObjectId: {objectId} Area: {area}  Message: {message}");
                break;
            default:
                break;
        }
    }
}
