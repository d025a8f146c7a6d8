using System;

namespace LS.Models.Exchange {
	/// <summary>A scanned Exchange server (tblExchangeServer) with the counts of its objects.</summary>
	public class ExchangeServer {
		public int ServerId { get; set; }

		public int AssetId { get; set; }

		public string Name { get; set; }

		public string Edition { get; set; }

		public string ExchangeVersion { get; set; }

		public string ServerRole { get; set; }

		public string AdminDisplayVersion { get; set; }

		public string ProductId { get; set; }

		public string DataPath { get; set; }

		public int? MailboxCount { get; set; }

		public int? UserCount { get; set; }

		public int? GroupCount { get; set; }

		public int? DeviceCount { get; set; }

		public int? CalCount { get; set; }

		// A server without the date holds DateTime.MinValue (the loader leaves DBNull cells at the default).
		public DateTime WhenCreatedUTC { get; set; }

		public DateTime? WhenChangedUTC { get; set; }

		public DateTime? LastScanned { get; set; }
	}
}
