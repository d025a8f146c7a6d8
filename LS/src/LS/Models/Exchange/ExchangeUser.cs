using System.Collections.Generic;

namespace LS.Models.Exchange {
	/// <summary>A user of an Exchange server (tblExchangeUser) with its groups, mailboxes, licenses and server.</summary>
	public class ExchangeUser {
		public int UserId { get; set; }

		public int ServerId { get; set; }

		public string UserPrincipalName { get; set; }

		public List<ExchangeGroup> Groups { get; set; }

		public List<ExchangeMailbox> Mailboxes { get; set; }

		public List<ExchangeLicense> Licenses { get; set; }

		public ExchangeServer Server { get; set; }
	}
}
