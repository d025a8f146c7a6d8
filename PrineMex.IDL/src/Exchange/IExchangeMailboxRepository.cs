/*
 * Adds mailbox updates over an ADO.NET IDbConnection, and a check whether a server has a mailbox.
 */
using System.Data;

using PrineMex.Domain.Exchange;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Exchange
{
	public interface IExchangeMailboxRepository : IRepositoryBase<ExchangeMailbox>
	{
		void UpdateJournalRecipientByDatabase(string database, string recipient, IDbConnection connection);
		/// <summary>
		/// Both flags are nullable bools, and like the method above this takes IDbConnection rather
		/// than the EF context.
		/// </summary>
		void UpdateOwaEnabledAndActiveSyncEnabledByIdentity(string identity, bool? owaEnabled,
			bool? activeSyncEnabled, IDbConnection connection);
		bool HasMailbox(int serverId, EF.Toolkit.IDbContext context);
	}
}
