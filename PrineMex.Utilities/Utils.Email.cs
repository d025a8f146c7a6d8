using System.Net.Mail;

namespace PrineMex.Utilities
{
    public static partial class Utils
    {
        /// <summary>
        /// True for a single plain address (user@domain.tld), without display name or surrounding text.
        /// </summary>
        public static bool IsValidEmailAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address) || !MailAddress.TryCreate(address.Trim(), out var mailAddress))
            {
                return false;
            }

            return mailAddress.Address == address.Trim() && mailAddress.Host.Contains('.');
        }
    }
}
