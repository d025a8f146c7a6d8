/*
 * Keeps one shared dictionary that maps a string key to a pair of strings, plus a separate lock
 * object handed out with it. The class never locks anything itself, so callers have to coordinate
 * access.
 */
using System.Collections.Generic;
using PrineMex.IBL;

namespace PrineMex.BL
{
    /// <inheritdoc />
    /// <summary>
    /// Manages the Processtable locking object and Processtable Dictionary
    /// </summary>
    public class ProcessTableManager : IProcessTableManager
    {
        private readonly object _lockProcessTable = new object();

        private readonly Dictionary<string, (string DataSource, string PropertyName)> _processTable =
            new Dictionary<string, (string DataSource, string PropertyName)>();

        public object LockProcessTable => _lockProcessTable;

        /// <summary>
        /// Returns the same dictionary instance as the field. The tuple element names differ from
        /// the field's, but C# treats tuples with different element names as the same type.
        /// </summary>
        public Dictionary<string, (string Name, string Category)> ProcessTable => _processTable;
    }
}
