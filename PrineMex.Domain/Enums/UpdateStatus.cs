using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Status of the Asset Group update process.
    /// </summary>
    [ComVisible(false)]
    public enum UpdateStatus
    {
        /// <summary>
        /// Undefined (zero) is the state before any update run.
        /// </summary>
        Undefined = 0,
        Running = 1,
        Updating = 2,
        Cleanup = 3
    }
}
