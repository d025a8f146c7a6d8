/*
 * Carries sync interval and timeout settings as a cloud DTO. It has no on-premises key, and its
 * CloudId defaults to a fixed identifier.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SyncSettingsDto : ICloudDto
    {
        public int? SyncIntervalInSeconds { get; set; }
        public string SendChangedDataTimeout { get; set; }
        public string SendFastChangingDataTimeout { get; set; }
        public string SendNonChangedDataTimeout { get; set; }
        public long? OnPremId => null;
        public string CloudId { get; set; } = "sneakwhale_instanceSettings";
    }
}
