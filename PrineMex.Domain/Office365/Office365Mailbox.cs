/*
 * Holds one mailbox of an organization as plain data. EmailAddresses is one string kept beside the
 * separate PrimaryEmail, and Alias, UserPrincipalName and Identity are separate text fields with
 * no check between them.
 */
namespace PrineMex.Domain.Office365
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365Mailbox : IEntity
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string PrimaryEmail { get; set; }

        public string EmailAddresses { get; set; }

        public string Alias { get; set; }

        public string RecipientType { get; set; }

        public string RecipientTypeDetails { get; set; }

        public string UserPrincipalName { get; set; }

        public string Identity { get; set; }
    }
}
