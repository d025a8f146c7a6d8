/*
 * Plain record of a mailbox's names, primary address, other addresses, alias and recipient types.
 * EmailAddresses is a single string that this class neither splits nor validates.
 */
namespace LS.Models.Office365
{
    public class Office365Mailbox
    {
        public Office365Mailbox()
        {
        }

        public int MailboxId { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string PrimaryEmail { get; set; }
        public string EmailAddresses { get; set; }
        public string Alias { get; set; }
        public string RecipientType { get; set; }
        public string RecipientTypeDetails { get; set; }
        public string UserPrincipalName { get; set; }

    }
}
