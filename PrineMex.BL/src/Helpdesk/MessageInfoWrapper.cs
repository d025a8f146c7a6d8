/*
 * Defines an IMessageInfoWrapper that exposes the subject, body, attachment, sender and sender
 * domain of a message, each as a string array. The nested private ImapMessageInfoWrapper fills
 * these from a Rebex ImapMessageInfo. Single values such as the subject are wrapped in one-element
 * arrays, and the sender properties give one entry per From address.
 */
using System.Collections.Generic;
using PrineMex.IBL.Helpdesk;
using Rebex.Net;
using Rebex.Mime.Headers;

namespace PrineMex.BL.Helpdesk;

/// <summary>
/// tries to get rid of the 'Imap' dependency
/// </summary>
public abstract class MessageInfoWrapper : IMessageInfoWrapper
{
    private sealed class ImapMessageInfoWrapper(ImapMessageInfo imapMessageInfo) : MessageInfoWrapper
    {
        private readonly ImapMessageInfo _imapMessageInfo = imapMessageInfo;

        public override string[] Subject
        {
            get
            {
                return [_imapMessageInfo.Subject];
            }
        }

        public override string[] Body
        {
            get
            {
                // The HTML body comes first and the plain-text body second, in that fixed order.
                return [_imapMessageInfo.BodyHtml, _imapMessageInfo.BodyText];
            }
        }

        public override string[] Attachment
        {
            get
            {
                if (!_imapMessageInfo.HasAttachment)
                {
                    return [];
                }
                return null;
            }
        }

        public override string[] Sender
        {
            get
            {
                List<string> result = [];
                // One address is added per From entry, in header order; with no From entries the
                // result is an empty array.
                foreach (MailAddress senders in _imapMessageInfo.From)
                {
                    result.Add(senders.Address);
                }
                return result.ToArray();
            }
        }

        public override string[] Domain
        {
            get
            {
                List<string> result = [];
                foreach (MailAddress sender in _imapMessageInfo.From)
                {
                    // Takes the host part of each sender address, so for a sender at example.org
                    // the result holds "example.org".
                    result.Add(sender.Host);
                }
                return result.ToArray();
            }
        }
    }

    public abstract string[] Subject { get; }
    public abstract string[] Body { get; }
    public abstract string[] Attachment { get; }
    public abstract string[] Sender { get; }
    public abstract string[] Domain { get; }
}
