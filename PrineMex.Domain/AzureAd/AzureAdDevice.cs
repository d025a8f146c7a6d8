using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdDevice
    {
        public int Id { get; set; }
        public Guid AzureId { get; set; }
        public bool AccountEnabled { get; set; }
        public Guid DeviceId { get; set; }
        public string DisplayName { get; set; }
        public bool? IsCompliant { get; set; }
        public bool? IsManaged { get; set; }
        public string MdmAppId { get; set; }
        public DateTime? OnPremisesLastSyncDateTime { get; set; }
        public bool? OnPremisesSyncEnabled { get; set; }
        public string OperatingSystem { get; set; }
        public string OperatingSystemVersion { get; set; }
        public string ProfileType { get; set; }
        public Guid? RegisteredOwnerId { get; set; }
        public string TrustType { get; set; }
        public DateTime? LastChanged { get; set; }
        public AzureAdObject AzureAdObject { get; set; }
        public int? AssetId { get; set; }
        public Asset Asset { get; set; }
    }
}
