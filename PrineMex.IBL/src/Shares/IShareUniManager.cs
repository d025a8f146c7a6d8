/*
 * Finds unused ShareUni records and removes a given set of them, saving the change.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Shares;

namespace PrineMex.IBL.Shares;

public interface IShareUniManager
{
	IEnumerable<ShareUni> GetAllUnusedShareUnis(IDbContext dbContext);
	void RemoveAndSaveMultiple(IEnumerable<ShareUni> unusedShareUnis, IDbContext dbContext);
}
