/*
 * Carries a license string together with a settable OnPremId and a CloudId.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class LicenseDto : ICloudDto
    {
        public string License { get; set; }
        public long? OnPremId { get; set; }
        public string CloudId { get; set; }
    }
}
