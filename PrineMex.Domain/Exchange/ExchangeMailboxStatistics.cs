using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeMailboxStatistics
    {
        public int Id { get; set; }
        public int MailboxId { get; set; }
        public int? ItemCount { get; set; }
        public int? AssociatedItemCount { get; set; }
        public int? DeletedItemCount { get; set; }
        public string TotalDeletedItemSize { get; set; }
        public string TotalItemSize { get; set; }
        public string MessageTableTotalSize { get; set; }
        public string MessageTableAvailableSize { get; set; }
        public string AttachmentTableTotalSize { get; set; }
        public string AttachmentTableAvailableSize { get; set; }
        public string OtherTablesTotalSize { get; set; }
        public string OtherTablesAvailableSize { get; set; }
        public bool? IsEncrypted { get; set; }
        public DateTime? DisconnectDate { get; set; }
        public string DisconnectReason { get; set; }
        public string LastLoggedOnUserAccount { get; set; }
        public DateTime? LastLogoffTime { get; set; }
        public DateTime? LastLogonTime { get; set; }
        public bool? IsDatabaseCopyActive { get; set; }
        public bool? IsClutterEnabled { get; set; }
        public bool? IsQuarantined { get; set; }
        public long? TotalBytes { get; set; }
        public string Identity { get; set; }
    }
}
