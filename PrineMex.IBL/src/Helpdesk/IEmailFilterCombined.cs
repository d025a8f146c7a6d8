using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities;
using Rebex.Mail;
using System.Collections.Generic;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// Combination of helpdeskconfiguration:<see cref="PrineMex.Domain.Helpdesk.EmailAccount"/>
    /// helpdeskemailfilter:<see cref="PrineMex.Domain.Helpdesk.EmailFilter"/>
    /// Provides a single source of truth for determining if an email is a email for the helpdesk feature
    /// </summary>
    public interface IEmailFilterCombined
    {
        /// <summary>
        /// Indicates whether the specified messageinfo has any match with one of the helpdesk accounts or if it has any match with one of the specified domain filters.
        /// </summary>
        /// <param name="info">The messageinfo</param>
        /// <param name="addNewClientType">The add new client type</param>
        /// <param name="domainFilters">The domain filters</param>
        /// <returns>
        ///   <c>true</c> if is match; <c>false</c> otherwise.
        /// </returns>
        TriState IsMatch(MailMessage info, AddNewClientType addNewClientType, IEnumerable<IMailFilter> domainFilters);
        /// <summary>
        /// Same check as the MailMessage overload, but for a message info wrapper.
        /// </summary>
        TriState IsMatch(IMessageInfoWrapper info, AddNewClientType addNewClientType, IEnumerable<IMailFilter> domainFilters);
    }
}
