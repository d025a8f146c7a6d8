using PrineMex.Domain.Helpdesk.Enums;
using Rebex.Mail;

namespace PrineMex.BL.Helpdesk;

/// <summary>
/// A notification mail still to be composed: who receives it (Id), which reply template it uses
/// and the message its recipients were added to.
/// </summary>
public class MailClass
{
    public MailClass(UserType id, ReplyType replyType, MailMessage email)
    {
        Id = id;
        ReplyType = replyType;
        Email = email;
    }

    public UserType Id { get; }

    public ReplyType ReplyType { get; }

    public MailMessage Email { get; }
}
