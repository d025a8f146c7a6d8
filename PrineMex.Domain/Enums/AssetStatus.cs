using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The values start at 1, so a zero or default value matches no named status.
    /// </summary>
    [ComVisible(false)]
    public enum AssetStatus
    {
        /// <summary>
        /// The entire asset is disable
        /// </summary>
        Undefined = 1,

        /// <summary>
        /// Enabled - scanned
        /// </summary>
        Enabled = 2,

        /// <summary>
        /// Not scanned
        /// </summary>
        Disabled = 3,
        
        /// <summary>
        /// The asset is marked as deleted. Should only be physically deleted via a database remote call req.
        /// </summary>
        Deleted = 4
    }
}
