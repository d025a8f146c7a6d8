using PrineMex.Domain.Enums;
using PrineMex.Utilities;

namespace PrineMex.Domain
{
    public partial class ScannedItemInterval
    {
        /// <summary>The wait-time item's code: its type's description (tsysWaitTime.CFGname).</summary>
        public string CODE => ScannedItemIntervalType.GetDescription();

        /// <summary>The item's number (tsysWaitTime.CFGCode).</summary>
        public int SCAN_PRIO => (int)ScannedItemIntervalType;

        /// <summary>Whether the item is scanned at all.</summary>
        public bool FLAG => Mode != ScanItemMode.Disabled;
    }
}
