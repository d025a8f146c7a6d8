using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Shares;

/// <summary>
/// Share Uni ids still in use.
/// </summary>
public interface IShareManager
{
	/// <summary>
	/// Retrieves a list of distinct unique share IDs.
	/// </summary>
	IEnumerable<int> GetAllDistinctShareUniIds(IDbContext dbContext);
}
