/*
 * Adds an IsMatch overload that takes a raw Rebex mail message. It returns TriState.Null for null
 * input and otherwise wraps the message in MailMessageInfo and calls the IsMatch overload for that
 * type.
 */
using System.Collections.Generic;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.Helpdesk
{
    public partial class EmailFilterCombined : IEmailFilterCombined
    {
        public EmailFilterCombined()
        {
        }

        public TriState IsMatch(Rebex.Mail.MailMessage info, AddNewClientType addNewClientType, IEnumerable<IMailFilter> domainFilters)
        {
            if (info == null)
            {
                return TriState.Null;
            }
            return IsMatch(new MailMessageInfo(info), addNewClientType, domainFilters);
        }
    }
}
