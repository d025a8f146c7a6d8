using System;

namespace LS
{
    /// <summary>
    /// A notice about this installation (a row of dbo.LocalInstallationNotification, as the service
    /// maps it), shown by MainMaster/LocalInstallationNotificationsInfo.aspx.
    /// </summary>
    public class LocalInstallationNotification
    {
        public int Id { get; set; }
        public Enums.Notification.Category Category { get; set; }
        public Enums.Notification.Criticality Criticality { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string MenuUrl { get; set; }
        public string KbUrl { get; set; }
        public string Description { get; set; }
        public bool IsDismissable { get; set; }
        public DateTime? EventDateToShow { get; set; }
    }

    /// <summary>The notices the console itself names.</summary>
    public static class LocalInstallationNotifications
    {
        /// <summary>The licence notice whose links read "View license" and "Upgrade"; its title is a placeholder.</summary>
        public static readonly LocalInstallationNotification AssetLimitAlmostReached = new LocalInstallationNotification { Title = "[lost: asset limit almost reached]" };
        /// <summary>The notice that the first push to the cloud completed (the cloud link page removes it while unlinking); its title is a placeholder.</summary>
        public static readonly Models.Notification AdpInitialPushComplete = new Models.Notification { Title = "[lost: cloud initial push complete]" };
    }
}
