/*
 * Holds a contact's display name and mail address, tied to an organization by OrganizationId, as
 * plain data with no logic.
 */
namespace PrineMex.Domain.Office365
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365Contact : IEntity
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string Mail { get; set; }
    }
}
