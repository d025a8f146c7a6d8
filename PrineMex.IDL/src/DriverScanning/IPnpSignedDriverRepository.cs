/*
 * Adds to the PnP signed driver repository a query for distinct PnpSignedDriverUni ids as
 * integers.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
    public interface IPnpSignedDriverRepository : IRepositoryBase<PnpSignedDriver>
    {
        IEnumerable<int> GetAllDistinctPnpDriverUniIds(EF.Toolkit.IDbContext dbContext);
    }
}
