namespace PrineMex.BL.Helpdesk;

/// <summary>
/// An attachment paired with the id read from it (the ticket id its file name names).
/// </summary>
public class AttachmentMatch<TAttachment, TId>
{
    public AttachmentMatch(TAttachment attachment, TId id)
    {
        Attachment = attachment;
        Id = id;
    }

    public TAttachment Attachment { get; }

    public TId Id { get; }
}
