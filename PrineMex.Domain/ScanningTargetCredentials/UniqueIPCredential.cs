using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class UniqueIPCredential : IEntity, IHasCredId, ICloud
    {
        public int Id { get; set; }
        public int Priority { get; set; }
        public string IpAddress { get; set; }
        public int CredId { get; set; }
        public string CloudId { get; set; }
        public SystemCredential Credential { get; set; }
    }
}
