/*
 * Declares Echo group operations that all run through a caller-supplied IDbContext. It creates
 * groups, including a default one for an AsServer, and resets the last-changed value of every
 * group. It also offers yes/no checks for an asset given by its unique value, IP and MAC, and a
 * per-group check by Guid.
 */
using PrineMex.Domain;
using PrineMex.Domain.Echo;

namespace PrineMex.IBL.Echo
{
    [System.CLSCompliant(false)]
    public interface IEchoGroupManager
    {
        EchoGroup CreateEchoGroup(EchoGroup group, EF.Toolkit.IDbContext dbContext);
        
        EchoGroup CreateDefaultEchoGroup(AsServer asServer, EF.Toolkit.IDbContext dbContext);

        void ResetLastChangedForAllGroups(EF.Toolkit.IDbContext dbContext);

        bool GetIsExclusive(string assetUnique, string ipAddress, string macAddress, EF.Toolkit.IDbContext dbContext);
        /// <summary>
        /// Also returns, through out parameters, a match reason and the matched asset id as a
        /// nullable int.
        /// </summary>
        bool IsExclusiveToDalteLor(string assetUnique, string ipAddress, string macAddress,
            EF.Toolkit.IDbContext dbContext, out string matchReason, out int? matchedAssetId);
        
        bool IsPerformanceScanningNotAllowed(string assetUnique, string ipAddress, string macAddress, EF.Toolkit.IDbContext context);

        bool IsUpdateScanserverEnabled(Guid groupId, EF.Toolkit.IDbContext context);
    }
}
