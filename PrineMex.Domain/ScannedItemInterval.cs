using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public partial class ScannedItemInterval : PrineMex.Utilities.Caching.ICachedData<int>
    {
        public int Id { get; set; }
        public int WaitDays { get; set; }
        public PrineMex.Domain.Enums.ScanItemMode Mode { get; set; }
        public string Name { get; set; }
        public bool Trackchanges { get; set; }
        public WaitTimeType ScannedItemIntervalType { get; set; }
    }
}
