using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class HubLink
    {
        public int Id { get; set; }
        public Guid HubId { get; set; }
        public string HubName { get; set; }
        public string ServerName { get; set; }
        public DateTime? LinkApprovalDate { get; set; }
        public DateTime? LinkRequestDate { get; set; }
        public LinkStatus ApprovalStatus { get; set; }
        public string Approver { get; set; }
        public DateTime? LastSynced { get; set; }
        public int TotalOTAssets { get; set; }
        public string SecurityOptions { get; set; }
    }
}
