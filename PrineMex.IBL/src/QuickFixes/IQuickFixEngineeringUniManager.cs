/*
 * Finds QuickFixEngineeringUni records that are unused, and removes a given set of them, saving
 * through the database context.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.QuickFixes;

namespace PrineMex.IBL.QuickFixes;

public interface IQuickFixEngineeringUniManager
{
	IEnumerable<QuickFixEngineeringUni> GetAllUnusedQuickFixEngineeringUnis(IDbContext dbContext);
	void RemoveAndSaveMultiple(IEnumerable<QuickFixEngineeringUni> unusedQuickFixEngineeringUnis, IDbContext dbContext);
}
