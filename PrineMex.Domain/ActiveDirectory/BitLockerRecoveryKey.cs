using System.Runtime.InteropServices;

namespace PrineMex.Domain.ActiveDirectory
{
    [ComVisible(false)]
    public class BitLockerRecoveryKey
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        public string RecoveryKey { get; set; }
    }
}
