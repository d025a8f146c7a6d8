namespace PrineMex.Domain.LocalInstallationNotifications
{
    /// <summary>
    /// The texts of these notifications are placeholders (the high-memory one gets its
    /// title and text from its caller). Criticality and category are stored by name, as the console's
    /// Notification enums name them.
    /// </summary>
    public class LocalInstallationNotifications : ILocalInstallationNotifications
    {
        public LocalInstallationNotification AdpSyncInError { get; } = Create("AdpSyncInError", "Error");
        public LocalInstallationNotification AdpSyncSpeedIssue { get; } = Create("AdpSyncSpeedIssue", "Warning");
        public LocalInstallationNotification ServiceHighMemoryUsage { get; } = Create("ServiceHighMemoryUsage", "Warning");

        private readonly Utilities.IDateTimeService _dateTimeService;

        /// <summary>Notifications dated by the service's clock when one is given (the cloud link's initial push gives it).</summary>
        public LocalInstallationNotifications(Utilities.IDateTimeService dateTimeService = null)
        {
            _dateTimeService = dateTimeService;
        }

        /// <summary>The first push of the installation's data to the cloud has ended (InitialPushManager).</summary>
        public LocalInstallationNotification AdpInitialPushComplete
        {
            get
            {
                var notification = Create("AdpInitialPushComplete", "Info");
                if (_dateTimeService != null)
                {
                    notification.DateAdded = _dateTimeService.GetServiceDateTime();
                }
                return notification;
            }
        }

        private static LocalInstallationNotification Create(string name, string criticality) => new LocalInstallationNotification
        {
            Criticality = criticality,
            Category = "Installation",
            Icon = string.Empty,
            Title = "[notification " + name + "]",
            Description = "[notification " + name + " text]",
            IsDismissable = true
        };
    }
}
