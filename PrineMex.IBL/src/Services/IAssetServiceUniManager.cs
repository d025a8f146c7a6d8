/*
 * Finds AssetServiceUni records that are unused, and removes a given set of them, saving through
 * the database context.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;

namespace PrineMex.IBL.Services
{
	public interface IAssetServiceUniManager
	{
		IEnumerable<AssetServiceUni> GetAllUnusedAssetServiceUnis(IDbContext dbContext);
		void RemoveAndSaveMultiple(IEnumerable<AssetServiceUni> unusedAssetServiceUnis, IDbContext dbContext);
	}
}
