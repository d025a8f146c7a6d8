/*
 * Declares relay configuration work through a caller's IDbContext: reading, creating and updating
 * an EchoRelayConfig, syncing it to a relay key, and requests for validation, override and
 * disabling. It extends IDisposable, so whoever holds an instance must dispose it.
 */
using PrineMex.Domain;
using PrineMex.Domain.Echo;

namespace PrineMex.IBL.Echo
{
    [System.CLSCompliant(false)]
    public interface IEchoRelayConfigManager : IDisposable
    {
        EchoRelayConfig GetEchoRelayConfig(EF.Toolkit.IDbContext dbContext, string serverName = null);
        void SyncConfigurationToRelay(Guid relayKey, EF.Toolkit.IDbContext dbContext);
        /// <summary>
        /// resetLastSyncWhenAccessAllowed defaults to false.
        /// </summary>
        bool RequestRelayValidation(EF.Toolkit.IDbContext dbContext, bool resetLastSyncWhenAccessAllowed = false);
        bool RequestRelayOverride(EF.Toolkit.IDbContext dbContext);
        void RequestDisableRelay(EF.Toolkit.IDbContext dbContext);
        void ExecuteRelayRequests(EF.Toolkit.IDbContext dbContext);
        void CreateEchoRelayConfig(Guid relayKey, AsServer asServer, EF.Toolkit.IDbContext dbContext);
        void UpdateRelayConfig(EchoRelayConfig relayConfig, EF.Toolkit.IDbContext dbContext);
    }
}
