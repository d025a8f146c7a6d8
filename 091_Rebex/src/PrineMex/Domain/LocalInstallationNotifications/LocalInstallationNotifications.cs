namespace PrineMex.Domain.LocalInstallationNotifications
{
    /// <summary>
    /// The texts of these notifications are told nowhere: they stay placeholders (the high-memory one gets its
    /// title and text from its caller). Criticality and category are stored by name, as the console's
    /// Notification enums name them.
    /// </summary>
    public class LocalInstallationNotifications : ILocalInstallationNotifications
    {
        public LocalInstallationNotification AdpSyncInError { get; } = Create("AdpSyncInError", "Error");
        public LocalInstallationNotification AdpSyncSpeedIssue { get; } = Create("AdpSyncSpeedIssue", "Warning");
        public LocalInstallationNotification ServiceHighMemoryUsage { get; } = Create("ServiceHighMemoryUsage", "Warning");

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
