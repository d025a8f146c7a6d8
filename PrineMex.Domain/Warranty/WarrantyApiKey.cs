using System.Runtime.InteropServices;

namespace PrineMex.Domain.Warranty
{
    [ComVisible(false)]
    public class WarrantyApiKey
    {
        public int WarrantyApiKeyId { get; set; }
        public string Type { get; set; }
        public string Key { get; set; }
        public string Secret { get; set; }
        public int? KeyHash { get; set; }
        public string SecretHash { get; set; }
        public bool? Triggered { get; set; }
        public string Status { get; set; }
        public DateTime? LastChanged { get; set; }
        public DateTime? LastScan { get; set; }
        public int? Requests { get; set; }
        public bool? ScanInterval { get; set; }
        public int? ScheduleId { get; set; }
        public bool? Error { get; set; }
        public bool Fallback { get; set; }
    }
}
