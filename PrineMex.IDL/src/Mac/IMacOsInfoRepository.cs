/*
 * Adds to the generic Mac OS info repository a delete by asset id that returns an int.
 */
namespace PrineMex.IDL.Mac;

#region

using Domain.Mac;
using EF.Toolkit;
using PrineMex.IDL.Base;

#endregion

public interface IMacOsInfoRepository : IRepositoryBase<MacOsInfo>
{
	int DeleteByAssetId(int assetId, IDbContext context);
}
