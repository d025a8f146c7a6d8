/*
 * Adds Exchange server lookups by mailserver id or by asset id, and a removal with save.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Exchange;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Exchange
{
	public interface IExchangeServerRepository : IRepositoryBase<ExchangeServer> {
		ExchangeServer GetByMailserverId(int mailserverId, IDbContext context);
		/// <summary>
		/// full defaults to true, so callers must pass false explicitly to get the other mode.
		/// </summary>
		ExchangeServer GetByAssetId(int assetId, IDbContext context, bool full = true);
		void RemoveAndSave(ExchangeServer mailserver, IDbContext context);
	}
}
