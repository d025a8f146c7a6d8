using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class CloudEncryption
    {
        public int CloudEncryptionId { get; set; }
        public string CurrentKeysInternal { get; set; }
        public string CurrentKeys { get; set; }
        public string PreviousKeysInternal { get; set; }
        public string PreviousKeys { get; set; }
        public string PublicKey { get; set; }
    }
}
