using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public enum CloudConfigurationStatus
    {
        /// <summary>
        /// Unlinked (zero) is the default. Error is its own state, separate from Obsolete.
        /// </summary>
        Unlinked = 0,
        Linked = 1,
        Synced = 2,
        Obsolete = 3,
        Syncing = 4,
        Error = 5
    }
}
