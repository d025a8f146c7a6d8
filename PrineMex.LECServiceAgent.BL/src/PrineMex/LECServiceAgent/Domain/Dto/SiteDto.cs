/*
 * Holds a site's cloud id, site id, name and company name, with OnPremId fixed at 0 and never
 * null.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SiteDto : ICloudDto
    {
        public long? OnPremId => 0;
        public string CloudId { get; set; }
        public string SiteId { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
    }
}
