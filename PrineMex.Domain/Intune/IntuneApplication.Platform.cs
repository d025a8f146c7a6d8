using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.Intune
{
    public partial class IntuneApplication
    {
        /// <summary>
        /// The platform Graph reports for the detected app; the Intune V2 agent links only desktop platforms' apps to
        /// their devices. Not stored (Common.IntuneApplication has no such column).
        /// </summary>
        [NotMapped]
        public Microsoft.Graph.DetectedAppPlatformType? Platform { get; set; }
    }

    public partial class IntuneDevice
    {
        /// <summary>
        /// Records the application as installed on this device, and this device on the application.
        /// </summary>
        public void AddInstalledApp(IntuneApplication application)
        {
            if (!IntuneApplications.Contains(application))
            {
                IntuneApplications.Add(application);
            }

            if (!application.ManagedDevices.Contains(this))
            {
                application.ManagedDevices.Add(this);
            }
        }
    }
}
