/*
 * Declares Citrix pool lookups by MAC address, IP address, pool id, asset id and master host IP.
 * Also adds a saved removal of a pool and bulk deletion of hosts and guests.
 */
using System.Collections.Generic;

using PrineMex.Domain.Citrix;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Citrix
{
	public interface ICitrixPoolRepository : IRepositoryBase<CitrixPool>
	{
		void RemoveAndSave(CitrixPool pool, EF.Toolkit.IDbContext context);

		CitrixPool GetPoolByMacAddress(string macAddress, EF.Toolkit.IDbContext context);
        CitrixPool GetPoolByIpAddress(string macAddress, EF.Toolkit.IDbContext context);
        CitrixPool GetPoolById(int poolId, EF.Toolkit.IDbContext context);
		CitrixPool GetPoolByAssetId(int assetId, EF.Toolkit.IDbContext context);
        CitrixPool GetPoolByMasterHostIpAddress(string hostIpAddress, EF.Toolkit.IDbContext context);
		/// <summary>
		/// Takes host and guest ids as separate lists and returns an int, as does
		/// DeletePoolByAssetId, unlike the void RemoveAndSave.
		/// </summary>
		int DeleteHostsAndGuests(List<int> hostIds, List<int> guestIds, EF.Toolkit.IDbContext context);
		int DeletePoolByAssetId(int assetId, EF.Toolkit.IDbContext context);
	}
}
