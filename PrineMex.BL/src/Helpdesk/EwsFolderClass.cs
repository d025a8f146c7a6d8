using Rebex.Net;

namespace PrineMex.BL.Helpdesk
{
    /// <summary>
    /// The EWS folders of a helpdesk account: filled by EwsMailing.IncomingEws (found or created),
    /// read when incoming mail is listed and moved to the archive or trash.
    /// </summary>
    public class EwsFolderClass
    {
        public EwsFolderId InboxId { get; set; }
        public EwsFolderId ArchiveId { get; set; }
        public EwsFolderId TrashId { get; set; }
    }
}
