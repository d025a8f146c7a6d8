/*
 * Contract for a relay's dealings with the Echo configuration service, keyed by the relay key. It
 * covers fetching and deleting asset scan data, pushing updated assets and groups, and validating,
 * overriding or disabling the relay. The contract is disposable, so callers own its lifetime.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Utilities.Logging;

namespace PrineMex.ISA
{
    public interface IEchoConfigurationServiceAgent : IDisposable
    {
        List<AssetScan> GetAssetData(Guid relayKey);

        void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds);

        void UpdateConfiguration(
            Guid relayKey,
            Guid? agentKey,
            List<EchoAsset> updatedAssets,
            List<EchoGroup> updateAssetGroups,
            Func<Guid?, Guid, string, DalteLorConfig> configMapper);

        VerifyRelayDto RequestRelayValidation(Guid relayKey, string licenseKey);

        OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey);

        void DisableRelay(Guid relayKey);
    }
}
