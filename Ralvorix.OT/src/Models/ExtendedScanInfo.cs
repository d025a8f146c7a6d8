/*
 * Key–value pair of extra scan detail attached to one ScanInfo through ScanInfoId.
 */
namespace Ralvorix.OT.Models
{
    internal class ExtendedScanInfo
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int ScanInfoId { get; set; }
        public ScanInfo ScanInfo { get; set; }
    }
}
