/*
 * Declares Citrix pool persistence: looking up an earlier pool by host asset id, MAC and IP, and
 * saving a pool given both old and new versions. It also covers recording tries and failure states
 * by asset id. Every call takes the caller's database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;

namespace PrineMex.IBL.Citrix
{
    public interface ICitrixManager
    {
        CitrixPool GetOldPool(string hostAssetId, string mac, string ip, IDbContext dbContext);

        void SavePool(CitrixPool oldPool, CitrixPool newPool, string successIp, string servername, string serviceVersion, ITsysIpLocations locationProvider, bool guestsExcluded, IDbContext dbContext);

        void SetPoolLastTried(string ipAddress, IDbContext dbContext);
        /// <summary>
        /// The credential failure list here and on CannotCreatePool is optional and defaults to
        /// null; the IP-address overload takes none.
        /// </summary>
        void SetPoolLastTried(CitrixPool pool, IDbContext dbContext, System.Collections.Generic.List<string> credentialFailures = null);
        void RefreshPoolLastTried(CitrixPool pool, IDbContext dbContext);

        void CannotCreatePool(int assetId, IDbContext dbContext, System.Collections.Generic.List<string> credentialFailures = null);
        void IncompleteScan(int assetId, IDbContext dbContext);
        void NoMaster(int assetId, IDbContext dbContext);
    }
}
