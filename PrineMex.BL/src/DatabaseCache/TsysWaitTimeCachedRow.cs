using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// One row of tsysWaitTime: how many minutes must pass before a scanned item is scanned again.
    /// </summary>
    /// <summary>A tsysWaitTime row: a scanned item's interval (the Linux scan keys them by CODE and SCAN_PRIO).</summary>
    public class TsysWaitTimeCachedRow : ScannedItemInterval, ICachedData<int>
    {
        public TsysWaitTimeCachedRow(int id, string name, int minutes, bool allowDifference, ScanItemMode scanItemMode)
        {
            Id = id;
            Name = name;
            Minutes = minutes;
            AllowDifference = allowDifference;
            ScanItemMode = scanItemMode;
            Mode = scanItemMode;
        }

        public int Minutes { get; }
        public bool AllowDifference { get; }
        public ScanItemMode ScanItemMode { get; }
    }
}
