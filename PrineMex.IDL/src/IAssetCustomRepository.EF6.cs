using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDl
{
    /// <summary>
    /// Sits in namespace IDl, not IDL, so other contracts here need an extra using to see it.
    /// </summary>
    public interface IAssetCustomRepository : IRepositoryBase<AssetCustom>, ILsGenericRepository<AssetCustom>
    {
        /// <summary>
         /// parameters:<br />
         /// id: The id is the primary key of table AssetCustom
        ///<br />
         /// returns: AssetCustom
         /// </summary>
        AssetCustom GetByAssetCustomId(int id, IDbContext context);

        /// <summary>
        /// parameters:<br />
        /// assetId: The id is the primary key of all asset tables (AssetCustom, Software, Printers, ....)
        ///</summary>
        ///<param name="assetId"></param>
        ///<param name="context"></param>
        ///<returns>an AssetCustom object</returns>
        AssetCustom GetByAssetId(int assetId, IDbContext context);
    }
}
