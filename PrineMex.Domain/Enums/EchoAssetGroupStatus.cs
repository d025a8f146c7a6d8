using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Status of an Asset Group in LSEcho.
    /// </summary>
    [ComVisible(false)]
    public enum EchoAssetGroupStatus
    {
        /// <summary>
        /// Zero is Disabled, so a group whose status was never set counts as disabled.
        /// </summary>
        Disabled = 0,
        Enabled = 1,
        Deleted = 2
    }
}
