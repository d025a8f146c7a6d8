namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// What a helpdesk mail filter matches on (message part), or which filter list it belongs to.
    /// </summary>
    public enum FilterType
    {
        Subject,
        Body,
        Attachment,
        Sender,
        Domain,
        Host,
        Blacklist,
        AttachmentBlacklist,
        BlacklistFooterAttachment
    }
}
