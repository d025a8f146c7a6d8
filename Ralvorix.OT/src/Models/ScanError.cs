/*
 * One error message recorded against a ScanInfo, linked through ScanInfoId.
 */
namespace Ralvorix.OT.Models
{
    internal class ScanError
    {
        public int Id { get; set; }
        public string ErrorMessage { get; set; }

        public int ScanInfoId { get; set; }
        public ScanInfo ScanInfo { get; set; }
    }
}
