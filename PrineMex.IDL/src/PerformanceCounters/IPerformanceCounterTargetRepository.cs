/*
 * Adds to the generic performance counter target repository GetAllWithChildren, which returns a
 * list, and a boolean check by asset id.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.PerformanceCounters;

public interface IPerformanceCounterTargetRepository :
	IRepositoryBase<PerformanceCounterTarget>
{
	IList<PerformanceCounterTarget> GetAllWithChildren(IDbContext context);

	bool HasTargetForAssetId(int assetId, IDbContext context);
}
