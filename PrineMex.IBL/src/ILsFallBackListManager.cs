using System.Collections.Generic;

namespace PrineMex.IBL
{
    /// <summary>
    /// Shared fallback work list; take LockLsFallBackList before reading or changing
    /// LsFallBackProcessList.
    /// </summary>
    public interface ILsFallBackListManager
    {
        /// <summary>
        /// Lock object for thread safety
        /// </summary>
        object LockLsFallBackList { get; }
        /// <summary>
        /// Dictionary of LsFallBackItems
        /// </summary>
        Dictionary<string, FallBackClass> LsFallBackProcessList { get; }
    }
}
