/*
 * Adds to the generic quick fix engineering Uni repository a read of Unis that the name marks as
 * unused, and a remove-and-save that takes a day count.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.QuickFixes;

public interface IQuickFixEngineeringUniRepository : IRepositoryBase<QuickFixEngineeringUni>
{
	IEnumerable<QuickFixEngineeringUni> GetAllUnusedQuickFixEngineeringUnis(IDbContext dbContext);
	void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
}
