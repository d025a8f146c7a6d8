/*
 * Plain record of a contact's id, organization, display name and mail address.
 */
namespace LS.Models.Office365
{
    public class Office365Contact
    {
        public Office365Contact()
        {
        }

        public int ContactId { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string Mail { get; set; }
    }
}
