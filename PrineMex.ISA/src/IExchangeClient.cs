/*
 * Contract for reading Exchange servers with credential lists. Most calls take a target FQDN and
 * write what they find into an ExchangeScanResult or ExchangeServer passed in, rather than
 * returning it. ScanAndParseExchange is the call that builds a whole result from an asset FQDN.
 * The mailbox scans stream each record to event handlers instead.
 */
using System;
using System.Collections.Generic;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;

namespace PrineMex.ISA
{
	public interface IExchangeClient
	{
		/// <summary>
		/// Takes domain SystemCredential objects, while the per-server calls below take
		/// SecureCredentials. Its FQDN strings fit their targetFqdn parameter.
		/// </summary>
		List<string> GetExchangeServerFqdns(Asset asset,
			List<SystemCredential> secureCredentials);

		/// <summary>
		/// Returns the parsed server and also receives the result, so findings can land in either
		/// object.
		/// </summary>
		ExchangeServer ScanAndParseExchangeServer(string targetFqdn,
			List<SecureCredentials> secureCredentials,
			ExchangeScanResult result);

		void GetThrottlingPolicy(string targetFqdn, List<SecureCredentials> secureCredentials,
			ExchangeScanResult result);

		/// <summary>
		/// Users, groups, licenses and mobile devices each need an ExchangeServer, such as the one
		/// ScanAndParseExchangeServer returns, along with the result to fill.
		/// </summary>
		void ScanAndParseUsers(string targetFqdn, List<SecureCredentials> secureCredentials,
			ExchangeServer server, ExchangeScanResult result);

		void ScanAndParseGroups(string targetFqdn, List<SecureCredentials> secureCredentials,
			ExchangeServer server, ExchangeScanResult result);

		void ScanAndParseLicenses(string targetFqdn, List<SecureCredentials> secureCredentials,
			ExchangeServer server, ExchangeScanResult result);

		void ScanAndParseMobileDevices(string targetFqdn,
			List<SecureCredentials> secureCredentials, ExchangeServer server,
			ExchangeScanResult result);

		ExchangeScanResult ScanAndParseExchange(string assetFqdn,
			List<SystemCredential> credentials);

		/// <summary>
		/// The mailbox scans return nothing. Each mailbox and each statistics record reaches the
		/// caller only through the two handlers, which must be able to run during the call.
		/// </summary>
		void ScanExchangeMailboxesUnlimitedMailboxStatistics(string targetFqdn,
			IList<SecureCredentials> credentials,
			EventHandler<ExchangeMailbox> mailboxEventHandler,
			EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler);

		/// <summary>
		/// Follows the same handler pattern, for journal recipients and CAS mailboxes.
		/// </summary>
		void ScanExchangeMailboxesExtraData(string targetFqdn,
			IList<SecureCredentials> credentials,
			EventHandler<JournalRecipient> journalRecipientEventHandler,
			EventHandler<CasMailbox> casMailboxEventHandler);

		void ScanExchangeMailboxesUnlimited(string targetFqdn,
			IList<SecureCredentials> credentials,
			EventHandler<ExchangeMailbox> mailboxEventHandler,
			EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler);

		void ScanExchangeMailboxesLimitedMailboxStatistics(string targetFqdn,
			IList<SecureCredentials> credentials,
			EventHandler<ExchangeMailbox> mailboxEventHandler,
			EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler);

		void ScanExchangeMailboxesLimited(string targetFqdn,
			IList<SecureCredentials> credentials,
			EventHandler<ExchangeMailbox> mailboxEventHandler,
			EventHandler<ExchangeMailboxStatistics> mailboxStatisticsEventHandler);
	}
}
