/*
 * Declares ChromeOS device lookups by asset id, OU path and device id, three of which take a
 * FetchType. Also adds a batch query returning ChromeOsDeviceInfo and an OU lookup by asset id.
 */
using System.Collections.Generic;

using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ChromeOs
{
	/// <summary>
	/// The entity is written as Domain.ChromeOs.ChromeOs because, inside this namespace, a bare
	/// ChromeOs resolves to the namespace PrineMex.IDL.ChromeOs before the using directives are
	/// consulted.
	/// </summary>
	public interface IChromeOsRepository : IRepositoryBase<Domain.ChromeOs.ChromeOs>
	{
		Domain.ChromeOs.ChromeOs GetChromeOsByAssetId(int id, FetchType fetchType, EF.Toolkit.IDbContext context);
		List<Domain.ChromeOs.ChromeOs> GetAllByOuPath(string ouPath, FetchType fetchType, EF.Toolkit.IDbContext context);
		List<ChromeOsDeviceInfo> GetAllChromeOsByDeviceIds(List<string> ids, EF.Toolkit.IDbContext context);
		Domain.ChromeOs.ChromeOs GetChromeOsByDeviceId(string id, FetchType fetchType, EF.Toolkit.IDbContext context);
		string GetOuByAssetId(int id, EF.Toolkit.IDbContext context);
	}
}
