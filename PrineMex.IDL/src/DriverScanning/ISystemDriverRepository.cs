/*
 * Adds to the system driver repository the driver names for one asset, a predicate query, and the
 * distinct SystemDriverUni ids.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
	public interface ISystemDriverRepository : IRepositoryBase<SystemDriver>
	{
		List<string> GetNamesByAssetId(int assetId, EF.Toolkit.IDbContext context);
        /// <summary>
        /// FindBy returns a List, whereas the inherited FindByAsEnumerable returns IEnumerable for
        /// the same predicate type.
        /// </summary>
        List<SystemDriver> FindBy(Expression<Func<SystemDriver, bool>> predicate, EF.Toolkit.IDbContext context);
        IEnumerable<int> GetAllDistinctSystemDriverUniIds(EF.Toolkit.IDbContext context);
    }
}
