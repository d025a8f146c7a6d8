/*
 * Converts mail between the Microsoft Graph message model and Rebex MailMessage in both
 * directions, with static methods and no shared state. MapToMailMessage copies addresses, subject
 * and body, and splits Graph file attachments into Rebex attachments and inline linked resources,
 * which it builds through CreateLinkedResourceFromMsGraphAttachment. It hands item attachments
 * back separately so that the caller can turn each one into a Graph message and embed it with
 * MapToLinkedEmail. MapToMsGraphMessage works the other way, reading every Rebex attachment and
 * resource into bytes through the two per-item mappers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Graph;
using Rebex.Mail;
using Rebex.Mime.Headers;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using LinkedResource = Rebex.Mail.LinkedResource;

namespace PrineMex.BL.Helpdesk.Mailing;

[CLSCompliant(false)]
public static class MsGraphRebexMapper
{
    /// <summary>
    /// Returns the converted message together with the Graph item attachments, which are not
    /// converted here; the list is empty rather than null when the mail has no attachments.
    /// </summary>
    public static (MailMessage rebexMsg, List<ItemAttachment> attachedMessages) MapToMailMessage(Microsoft.Graph.Message mail)
    {
        var to = new MailAddressCollection();
        // A null recipient list yields an empty collection, because of the fallback to an empty
        // list.
        to.AddRange(mail.ToRecipients?.Select(r => new MailAddress(r.EmailAddress.Address)).ToList() ?? []);

        var cc = new MailAddressCollection();
        cc.AddRange(mail.CcRecipients?.Select(r => new MailAddress(r.EmailAddress.Address)).ToList() ?? []);

        var from = new MailAddressCollection();
        // The sender is added only when it has a non-empty address, so From may stay empty.
        if (!string.IsNullOrEmpty(mail.From?.EmailAddress?.Address))
        {
            from.Add(mail.From.EmailAddress.Address);
        }

        var emailMsg = new MailMessage
        {
            MessageId = mail.Id,
            To = to,
            CC = cc,
            From = from,
            BodyText = (mail.Body.ContentType == BodyType.Text)? mail.Body.Content: string.Empty,
            BodyHtml = mail.Body.ContentType == BodyType.Html? mail.Body.Content: string.Empty,
            Subject = mail.Subject
        };

        // Both filters keep only file attachments, so item attachments are left to the list below;
        // IsInline of null counts as not inline here.
        List<FileAttachment> attachments = mail.Attachments?.Where(a => !a.IsInline == true)
            .OfType<FileAttachment>()
            .ToList();
        // Only attachments whose IsInline is exactly true become linked resources, so that they
        // can be referenced by Content ID from the HTML body.
        List<FileAttachment> inlineAttachments = mail.Attachments?.Where(a => a.IsInline == true)
            .OfType<FileAttachment>()
            .ToList();
        List<ItemAttachment> linkedMails = mail.Attachments?.OfType<ItemAttachment>().ToList() ?? new(0);
            
        // Each regular attachment is rebuilt from its raw bytes and keeps its Graph name.
        if (attachments?.Count > 0) emailMsg.Attachments.AddRange(attachments.Select(a => new Rebex.Mail.Attachment(new MemoryStream(a.ContentBytes), a.Name)).ToList());
        // Resources for which the helper returned null are dropped, so a bad inline part does not
        // stop the rest of the message.
        if (inlineAttachments?.Count > 0) emailMsg.Resources.AddRange(inlineAttachments.Select(CreateLinkedResourceFromMsGraphAttachment).Where(r => r != null).ToList());

        return (emailMsg, linkedMails);
    }

    /// <summary>
    /// Returns null in two cases, both logged: when the attachment has no Content ID (at debug
    /// level), and when building the resource throws (as a warning).
    /// </summary>
    public static LinkedResource CreateLinkedResourceFromMsGraphAttachment(FileAttachment attachment)
    {
        try
        {
            if (attachment.ContentId == null)
            {
                Logger.LogSection(LogSection.MsGraph, LogLevel.Dbg,$"Recieved inline attachment without Content ID:{attachment.Name}", LoggingType.Linear);
                return null;
            }
            return new LinkedResource(new MemoryStream(attachment.ContentBytes), attachment.Name!, attachment.ContentType!)
            {
                ContentId = new MessageId(attachment.ContentId)
            };
        }
        catch (System.Exception error)
        {
            Logger.LogSection(
                LogSection.MsGraph,
                LogLevel.Warn,
                error,
                $"Faulty Attachment type:{attachment.Name} your attachment type is:{attachment.ContentType}",
                LoggingType.Linear);
        }
        return null;
    }

    /// <summary>
    /// The body is always sent as HTML from BodyHtml, so plain text held only in BodyText is not
    /// carried over.
    /// </summary>
    public static Microsoft.Graph.Message MapToMsGraphMessage(MailMessage mailMessage)
    {
        var msgAttachments = new MessageAttachmentsCollectionPage();

        // Regular attachments are added first, then the inline resources; the mappers mark them
        // IsInline false and true respectively.
        mailMessage.Attachments.ForEach(a => msgAttachments.Add(MapRebexAttachmentToMsGraphAttachment(a)));
        mailMessage.Resources.ForEach(a => msgAttachments.Add(MapRebexResourceToMsGraphAttachment(a)));

        var msg = new Microsoft.Graph.Message
        {
            Subject = mailMessage.Subject,
            Body = new()
            {
                ContentType = BodyType.Html,
                Content = mailMessage.BodyHtml,
            },
            Attachments = msgAttachments,
            ToRecipients = mailMessage.To.Select(a => new Recipient()
            {
                EmailAddress = new()
                {
                    Address = a.Address
                }
            }),
            CcRecipients = mailMessage.CC.Select(a => new Recipient()
            {
                EmailAddress = new()
                {
                    Address = a.Address
                }
            }),
        };

        return msg;
    }

    public static FileAttachment MapRebexAttachmentToMsGraphAttachment(Rebex.Mail.Attachment attachment)
    {
        // The whole content stream is buffered in memory so that Size can be set to the exact byte
        // count.
        using var ms = new MemoryStream();
        attachment.GetContentStream().CopyTo(ms);
        byte[] attachmentData = ms.ToArray();

        return new FileAttachment
        {
            ContentBytes = attachmentData,
            ContentId = attachment.ContentId?.Id,
            ContentType = attachment.ContentType.MediaType,
            IsInline = false,
            Size = attachmentData.Length,
            Name = attachment.FileName
        };
    }

    public static FileAttachment MapRebexResourceToMsGraphAttachment(LinkedResource attachment)
    {
        using var ms = new MemoryStream();
        attachment.GetContentStream().CopyTo(ms);
        byte[] attachmentData = ms.ToArray();

        return new FileAttachment
        {
            ContentBytes = attachmentData,
            ContentId = attachment.ContentId?.Id,
            ContentType = attachment.ContentType.MediaType,
            IsInline = true,
            Size = attachmentData.Length,
            Name = attachment.FileName
        };
    }

    /// <summary>
    /// Changes the given message in place and returns it: the linked Graph mail is embedded as a
    /// message attachment, and that mail's own item attachments are discarded.
    /// </summary>
    public static MailMessage MapToLinkedEmail(MailMessage mailMessage, Microsoft.Graph.Message linkedMail) 
    {
        (MailMessage mappedMail, _) = MapToMailMessage(linkedMail);
        mailMessage.Attachments.Add(new Rebex.Mail.Attachment(mappedMail));

        return mailMessage;
    }
}
