using System.Runtime.InteropServices;

namespace PrineMex.Domain.LocalInstallationNotifications
{
    [ComVisible(false)]
    public class LocalInstallationNotification
    {
        public int Id { get; set; }
        public string Criticality { get; set; }
        public string Category { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string MenuUrl { get; set; }
        public string KbUrl { get; set; }
        public string Description { get; set; }
        public int? PermissionId { get; set; }
        public DateTime? DateValidUntil { get; set; }
        public bool IsDismissable { get; set; }
        public DateTime? EventDateToShow { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
