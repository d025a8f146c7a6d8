using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class DomainCredential : ICloud
    {
        public long Id { get; set; }
        public string DomainName { get; set; }
        public int CredId { get; set; }
        public bool IsWorkgroup { get; set; }
        public int? Priority { get; set; }
        public string CloudId { get; set; }
        public SystemCredential Credential { get; set; }
    }
}
