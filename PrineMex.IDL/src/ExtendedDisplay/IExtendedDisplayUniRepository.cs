/*
 * Adds a lookup of an extended display Uni by model and manufacturer, and a void removal of
 * records older than a day count.
 */
using System;

using PrineMex.Domain.ExtendedDisplay;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ExtendedDisplay
{
    [CLSCompliant(false)]
    public interface IExtendedDisplayUniRepository : IRepositoryBase<ExtendedDisplayUni>
    {
        ExtendedDisplayUni GetByModelAndManufacturer(string model, string manufacturer, EF.Toolkit.IDbContext context);
		void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, EF.Toolkit.IDbContext dbContext);
	}
}
