using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Status of an Asset in LSEcho.
    /// </summary>
    [ComVisible(false)]
    public enum EchoAssetStatus
    {
        /// <summary>
        /// Zero is Disabled, so an asset whose status was never set counts as disabled.
        /// </summary>
        Disabled = 0,
        Enabled = 1,
        Deleted = 2
    }
}
