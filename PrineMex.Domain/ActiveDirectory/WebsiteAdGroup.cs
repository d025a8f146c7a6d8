using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class WebsiteAdGroup
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string UacIssues { get; set; }
        public string WebsiteAccess { get; set; }
        public DateTime FoundDuringLastScan { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? LastSeen { get; set; }
    }
}
