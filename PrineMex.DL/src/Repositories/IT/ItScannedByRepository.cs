namespace PrineMex.DL.Repositories.IT;

using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IT;
using PrineMex.IDL.IT;

public class ItScannedByRepository : RepositoryBase<ItScannedBy>, IItScannedByRepository
{
    public ItScannedByRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <summary>
    ///     Gets an Itscannedby/Itaggentcredentials by scanned by asset id.
    /// </summary>
    /// <param name="assetId">
    ///     The asset id of the scanning agent.
    /// </param>
    /// <param name="context">
    ///     The DbContext.
    /// </param>
    /// <returns>
    ///     The <see cref="ItScannedBy" />.
    /// </returns>
    public ItScannedBy? GetByAssetId(int assetId, IDbContext context)
    {
        // The filter runs through FindByAsEnumerable before FirstOrDefault. If several rows share
        // the asset id, any one of them may be returned. If none match, null is returned.
        return this.FindByAsEnumerable(entity => entity.AssetId == assetId, context).FirstOrDefault();
    }
}
