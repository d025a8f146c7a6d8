using System.Runtime.InteropServices;

namespace PrineMex.Domain.AssetExclusion
{
    [ComVisible(false)]
    public class WorkgroupOrDomainExclusion : AssetExclusion
    {
        public string DomainName { get; set; }
        public string ServerName { get; set; }
        public string Comment { get; set; }
        public int? AssetExclusionReasonId { get; set; }
    }
}
