/*
 * Declares a match test for a mail, either raw or wrapped, that returns a TriState.
 */
using Rebex.Mail;
using PrineMex.Utilities;

namespace PrineMex.IBL.Helpdesk
{
    public interface IMailFilter
    {
        TriState IsMatch(MailMessage info, string singleString = "");
        TriState IsMatch(IMessageInfoWrapper info, string singleString = "");
    }
}
