/*
 * Removes a set of AssetServiceStartMode records and saves the change through a database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;

namespace PrineMex.IBL.Services
{
	public interface IAssetServiceStartModeManager
	{
		void RemoveAndSaveMultiple(IEnumerable<AssetServiceStartMode> assetServiceStartModes, IDbContext dbContext);
	}
}
