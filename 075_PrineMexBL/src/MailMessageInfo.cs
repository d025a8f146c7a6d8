using Rebex.Mail;

internal sealed partial class MailMessageInfo
{
    /// <summary>Attachments and linked resources are matched by their file name.</summary>
    private static string GetName(AttachmentBase part)
    {
        return part.FileName;
    }
}
