/*
 * Adds Citrix host removal by host id, lookup of hosts by MAC address, and lookup by asset id.
 */
using System.Collections.Generic;

using PrineMex.Domain.Citrix;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Citrix
{
	public interface ICitrixHostRepository : IRepositoryBase<CitrixHost>
	{
		void Remove(int hostId, EF.Toolkit.IDbContext context);
		/// <summary>
		/// Returns a list, so one MAC address may match several hosts.
		/// </summary>
		IList<CitrixHost> GetHostsByMacAddress(string macAddress, EF.Toolkit.IDbContext context);
		CitrixHost GetByAssetId(int assetId, EF.Toolkit.IDbContext context);

	}
}
