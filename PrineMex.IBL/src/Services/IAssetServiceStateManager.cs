/*
 * Removes a set of AssetServiceState records and saves the change through a database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;

namespace PrineMex.IBL.Services
{
	public interface IAssetServiceStateManager
	{
		void RemoveAndSaveMultiple(IEnumerable<AssetServiceState> assetServiceStates, IDbContext dbContext);
	}
}
