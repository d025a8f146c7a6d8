/*
 * Extends the AdObject repository base with one lookup that returns the AdObject for a given asset
 * id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdObjectRepository : IRepositoryBase<AdObject>
    {
        AdObject GetByAssetId(int assetId, IDbContext context);
    }
}
