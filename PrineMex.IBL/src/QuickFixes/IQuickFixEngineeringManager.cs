/*
 * Lists the distinct QuickFixEngineeringUni ids, and the hotfix ids recorded for one asset.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.QuickFixes;

[CLSCompliant(false)]
public interface IQuickFixEngineeringManager
{
	IEnumerable<int> GetAllDistinctQuickFixEngineeringUniIds(IDbContext dbContext);
	IEnumerable<string> GetHotFixIdsByAssetId(int assetId, IDbContext dbContext);
}
