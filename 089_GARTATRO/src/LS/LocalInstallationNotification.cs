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
        public string Criticality { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string MenuUrl { get; set; }
        public string KbUrl { get; set; }
        public string Description { get; set; }
        public bool IsDismissable { get; set; }
        public DateTime? EventDateToShow { get; set; }
    }
}
