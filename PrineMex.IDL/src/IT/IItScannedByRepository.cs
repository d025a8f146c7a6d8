/*
 * Adds a single lookup of the ItScannedBy record by asset id to the shared repository base.
 */
using PrineMex.Domain.IT;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.IT;

public interface IItScannedByRepository : IRepositoryBase<ItScannedBy>
{
    ItScannedBy GetByAssetId(int assetId, IDbContext context);
}
