/*
 * Holds one domain of an organization as plain data. The flags are nullable, so each can be true,
 * false or unset, and SupportedServices is kept as one string.
 */
namespace PrineMex.Domain.Office365
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public partial class Office365Domain : IEntity
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public string DomainName { get; set; }

        public string AuthenticationType { get; set; }

        /// <summary>
        /// Null here and in the flags below means no value was set, which differs from false.
        /// </summary>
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
