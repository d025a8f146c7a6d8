namespace LS.Models.ActiveDirectory
{
    /// <summary>A BitLocker recovery key the scanning service read from Active Directory (tblADBitLockerRecoveryKey).</summary>
    public class BitLockerRecoveryKey
    {
        public string RecoveryKey { get; set; }
    }
}
