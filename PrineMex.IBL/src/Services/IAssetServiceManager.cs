/*
 * Lists the distinct AssetServiceUni ids that are read through a database context.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Services;
public interface IAssetServiceManager
{
    IEnumerable<int> GetAllDistinctAssetServiceUniIds(IDbContext dbContext);
}
