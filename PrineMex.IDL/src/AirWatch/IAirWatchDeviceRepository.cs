/*
 * Declares AirWatch device data access on the shared base repository, adding lookups by asset id
 * and by UUID.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchDeviceRepository : IRepositoryBase<AirWatchDevice>
    {
        AirWatchDevice FindByAssetId(int assetId, IDbContext context);
        AirWatchDevice FindByUuid(string uuid, FetchType fetchType, IDbContext context);
    }
}
