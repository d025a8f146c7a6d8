using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class UniqueWindowsCredential : IEntity, IHasCredId, ICloud
    {
        public int Id { get; set; }
        public string AssetUnique { get; set; }
        public int CredId { get; set; }
        public string CloudId { get; set; }
        public SystemCredential Credential { get; set; }
    }
}
