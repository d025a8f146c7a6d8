/*
 * Adds to the generic catalog brand repository two reads that return lists of long ids, one with
 * no date and one relative to a reference DateTime.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface ICatalogBrandRepository : IRepositoryBase<CatalogBrand>
{
	List<long> GetNewBrandIds(IDbContext context);
	List<long> GetOldBrandIds(DateTime referenceDateTime, IDbContext context);
}
