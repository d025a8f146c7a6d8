using System.Collections.Generic;

namespace LS.Models.Exchange {
	/// <summary>A mailbox (tblExchangeMailbox) with its size and addresses.</summary>
	public class ExchangeMailbox {
		public int MailboxId { get; set; }

		public int ServerId { get; set; }

		public string UserPrincipalName { get; set; }

		public string DisplayName { get; set; }

		public string Alias { get; set; }

		public string RecipientType { get; set; }

		public string RecipientTypeDetails { get; set; }

		public string EmailAddress { get; set; }

		public int ServerAssetId { get; set; }

		public string ExchangeServer { get; set; }

		public long TotalBytes { get; set; }

		public string Size { get; set; }

		public List<string> Addresses { get; set; }
	}
}
