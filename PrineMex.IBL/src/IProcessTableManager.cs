using System.Collections.Generic;

namespace PrineMex.IBL
{
    /// <summary>
    /// Shared process lookup; take LockProcessTable before reading or changing ProcessTable.
    /// </summary>
    public interface IProcessTableManager
    {
        /// <summary>
        /// Lock object for thread-safety
        /// </summary>
        object LockProcessTable { get; }

        /// <summary>
        /// Dictionary containing all the processes that we can check for
        /// </summary>
        Dictionary<string, (string Name, string Category)> ProcessTable { get; }
    }
}
