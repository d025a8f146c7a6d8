/*
 * Extends the SnmpArp repository base with a query that lists SnmpArp records for one asset id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    public interface ISnmpArpRepository : IRepositoryBase<SnmpArp>
    {
        IList<SnmpArp> GetByAssetId(int assetId, IDbContext context);
    }
}
