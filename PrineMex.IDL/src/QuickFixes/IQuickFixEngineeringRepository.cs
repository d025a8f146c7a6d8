/*
 * Adds to the generic quick fix engineering repository a sequence of int Uni ids and a sequence of
 * hot fix id strings for one asset; it is marked as not CLS-compliant.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.QuickFixes;

[CLSCompliant(false)]
public interface IQuickFixEngineeringRepository : IRepositoryBase<QuickFixEngineering>
{
	IEnumerable<int> GetAllDistinctQuickFixEngineeringUniIds(IDbContext dbContext);
	IEnumerable<string> GetHotFixIdsByAssetId(int assetId, IDbContext dbContext);
}
