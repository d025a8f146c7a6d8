using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository for ExtendedDisplay records keyed by asset id; every member takes the IDbContext
    /// to use, so calls can share one context with other repositories.
    /// </summary>
    public interface IExtendedDisplayRepository : IRepositoryBase<ExtendedDisplay>
    {

        // WEBAPP-26103: Returns the device details of the extended display of the device
        ExtendedDisplay GetByAssetId(int assetId, IDbContext context);

        // WEBAPP-26103: Deletes the device details of the extended display of the device
        int DeleteByAssetId(int assetId, IDbContext context);

        // WEBAPP-26103: Checks if the ExtendedDisplayDetails table is populated with data in a specified context
        bool IsExtendedDisplayDataInDb(IDbContext context);
    }
}
