/*
 * Describes an organization's domain with its authentication type, services, state and
 * availability status. The Is flags are nullable, so an unknown value stays null instead of
 * reading false. SupportedServices is a single string that is not split here.
 */
namespace LS.Models.Office365
{
    public class Office365Domain
    {
        public Office365Domain()
        {
        }

        public int DomainId { get; set; }
        public int OrganizationId { get; set; }
        public string DomainName { get; set; }
        public string AuthenticationType { get; set; }
        public bool? IsAdminManaged { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsInitial { get; set; }
        public bool? IsRoot { get; set; }
        public bool? IsVerified { get; set; }
        public string SupportedServices { get; set; }
        public string State { get; set; }
        public string AvailabilityStatus { get; set; }

    }
}
