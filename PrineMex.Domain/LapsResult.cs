using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class LapsResult
    {
        public int Id { get; set; }
        public int CredentialId { get; set; }
        public string CredentialDisplayName { get; set; }
        public string Domain { get; set; }
        public string ComputerName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int? KeyHash { get; set; }
        public DateTime ExpirationUtc { get; set; }
        public DateTime LastChangedUtc { get; set; }
    }
}
