using System;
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

		/// <summary>The addresses as one text, separated as the single-mailbox view lists them.</summary>
		public string EmailAddresses { get { return Addresses == null ? null : string.Join(", ", Addresses); } }

		public bool? IsMailboxEnabled { get; set; }

		public string JournalRecipient { get; set; }

		public bool? UMEnabled { get; set; }

		public bool? OWAEnabled { get; set; }

		public bool? ActiveSyncEnabled { get; set; }

		public DateTime? WhenMailboxCreated { get; set; }
	}
}
