/*
 * Process-wide holder for one cloud error-logging service. Instance lazily creates the single
 * manager, SetLoggingService installs a service and turns forwarding on, the LogErrorToCloud
 * overloads pass calls on only while it is on, and Clear removes the service so another can be
 * set.
 */
using PrineMex.Logging;

namespace PrineMex.Syncer.ErrorLoging;

public sealed class ErrorLoggingManager
{
    private static readonly Lazy<ErrorLoggingManager> lazy = new(() => new ErrorLoggingManager());
    private bool _enabled;

    public static ErrorLoggingManager Instance => lazy.Value;

    private ErrorLoggingManager()
    {
        _enabled = false;
    }

    public IErrorLoggingService LoggingService { get; private set; }

    public void SetLoggingService(IErrorLoggingService loggingService)
    {
        // A second registration is refused and reported through the local Logger; the first
        // service stays until Clear runs.
        if (LoggingService is not null)
        {
            Logger.LogSection(LogSection.Syncer, LogLevel.Error, "Trying to add login service when already exist. Clean it first.", LoggingType.Cloud);

            return;
        }

        LoggingService = loggingService;
        _enabled = true;
    }

    public Task LogErrorToCloud(LogLevel logLevel, string message)
    {
        // With no service set, or after Clear, this returns an already completed task, so callers
        // can always await it.
        return _enabled ? LoggingService.LogErrorToCloud(logLevel, message) : Task.CompletedTask;
    }

    public Task LogErrorToCloud(Exception ex, LogLevel logLevel, string message)
    {
        return _enabled ? LoggingService.LogErrorToCloud(ex, logLevel, message) : Task.CompletedTask;
    }

    public Task LogErrorToCloud(Exception ex, LogLevel logLevel)
    {
        return _enabled ? LoggingService.LogErrorToCloud(ex, logLevel) : Task.CompletedTask;
    }

    internal void Clear()
    {
        LoggingService = null;
        _enabled = false;
    }
}
