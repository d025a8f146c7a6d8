/*
 * Extends the OperatingSystem repository base, where OperatingSystem is aliased to the domain
 * type, with a query that lists records for an asset id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    using OperatingSystem = PrineMex.Domain.OperatingSystem;

    public interface IOperatingSystemRepository : IRepositoryBase<OperatingSystem>
    {
        List<OperatingSystem> GetByAssetId(int assetId, IDbContext context);
    }
}
