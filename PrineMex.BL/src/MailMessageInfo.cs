using Rebex.Mail;

internal sealed partial class MailMessageInfo
{
    /// <summary>The message the wrapper reads.</summary>
    internal MailMessage Message => message;

    /// <summary>Attachments and linked resources are matched by their file name.</summary>
    private static string GetName(AttachmentBase part)
    {
        return part.FileName;
    }
}
