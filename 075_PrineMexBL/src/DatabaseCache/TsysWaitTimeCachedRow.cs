using PrineMex.Domain.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// One row of tsysWaitTime: how many minutes must pass before a scanned item is scanned again.
    /// </summary>
    public class TsysWaitTimeCachedRow : ICachedData<int>
    {
        public TsysWaitTimeCachedRow(int id, string name, int minutes, bool allowDifference, ScanItemMode scanItemMode)
        {
            Id = id;
            Name = name;
            Minutes = minutes;
            AllowDifference = allowDifference;
            ScanItemMode = scanItemMode;
        }

        public int Id { get; }
        public string Name { get; }
        public int Minutes { get; }
        public bool AllowDifference { get; }
        public ScanItemMode ScanItemMode { get; }
    }
}
