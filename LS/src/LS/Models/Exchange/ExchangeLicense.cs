/*
 * Holds a server's license record and its users; Users stays null until a caller assigns a list.
 */
using System.Collections.Generic;

namespace LS.Models.Exchange {
	public class ExchangeLicense {
		public ExchangeLicense() { }

		public int LicenseId { get; set; }

		public int ServerId { get; set; }

		public string ProductName { get; set; }

		public string UnitLabel { get; set; }

		public string LicenseName { get; set; }

		public List<ExchangeUser> Users { get; set; }
	}
}
