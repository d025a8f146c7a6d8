using System.Data;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// A further address a helpdesk email account sends and receives under (htblemailaccountaliases).
    /// </summary>
    [ComVisible(false)]
    public class EmailAccountAlias
    {
        public EmailAccountAlias(DataRow row)
        {
            Email = row["Email"] as string ?? string.Empty;
            Displayname = row["Displayname"] as string ?? string.Empty;
            EmailNotification = row["EmailNotification"] as string ?? string.Empty;
        }

        public string Email { get; set; }
        public string Displayname { get; set; }
        public string EmailNotification { get; set; }

        /// <summary>
        /// Whether mail to or from this address belongs to the alias (case-insensitive).
        /// </summary>
        public bool CanBeUsedFor(string address)
        {
            return !string.IsNullOrWhiteSpace(address)
                && (string.Equals(Email?.Trim(), address.Trim(), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(EmailNotification?.Trim(), address.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
