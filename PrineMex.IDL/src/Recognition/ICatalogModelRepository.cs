/*
 * Adds to the generic catalog model repository two reads that return lists of long ids, one with
 * no date and one relative to a reference DateTime.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface ICatalogModelRepository : IRepositoryBase<CatalogModel>
{
	List<long> GetNewModelIds(IDbContext context);
	List<long> GetOldModelIds(DateTime referenceDateTime, IDbContext context);
}
