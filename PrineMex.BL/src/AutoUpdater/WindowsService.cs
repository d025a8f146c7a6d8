using System.ServiceProcess;

namespace PrineMex.BL.AutoUpdater;

/// <summary>The service's own names the auto-update job manager uses.</summary>
internal static class Constants
{
    /// <summary>The name the scanning service is installed under: a placeholder.</summary>
    internal const string ServiceName = "[Constants.ServiceName]";
}

/// <summary>
/// Restarts an installed service through the service control manager, so that the service starts on the update
/// extracted beside it. Where there is no service control manager (not Windows) it throws, and the caller logs it.
/// </summary>
internal static class WindowsService
{
    internal static void RestartService(string serviceName)
    {
        using var service = new ServiceController(serviceName);
        if (service.Status != ServiceControllerStatus.Stopped)
        {
            service.Stop();
            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(2));
        }
        service.Start();
    }
}
