/*
 * Adds to the generic catalog OS repository two reads that return lists of long ids, one undated
 * and one relative to a reference DateTime.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface ICatalogOsRepository : IRepositoryBase<CatalogOs>
{
	List<long> GetNewOsIds(IDbContext context);
	List<long> GetOldOsIds(DateTime referenceDateTime, IDbContext context);
}
