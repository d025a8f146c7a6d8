/*
 * Carries a license key as a cloud DTO whose OnPremId is fixed at 0.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemConfigDto : ICloudDto
    {
        public string LicenseKey { get; set; }
        public long? OnPremId => 0;
        public string CloudId { get; set; }
    }
}
