using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Echo;

namespace PrineMex.SA.Echo
{
    /// <summary>
    /// The relay-side calls of the agent that its main file leaves out: reading scans, verifying
    /// and overriding relay access.
    /// </summary>
    public partial class WcfEchoConfigurationServiceAgent
    {
        public List<AssetScan> GetAssetData(Guid relayKey)
        {
            var assetData = CallAndHandleFault(() => _service.GetAssetData(relayKey), "GetAssetData");
            return (assetData ?? new List<EchoConfigurationServiceReference.AssetData>())
                .Select(data => new AssetScan
                {
                    AssetDataId = data.Id,
                    AssetId = data.AssetId,
                    Content = data.Scan,
                    ScanDate = data.Date
                })
                .ToList();
        }

        public VerifyRelayDto RequestRelayValidation(Guid relayKey, string licenseKey)
        {
            return CallAndHandleFault(() => _service.VerifyRelay(relayKey, licenseKey), "VerifyRelay");
        }

        public OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey)
        {
            return CallAndHandleFault(() => _service.OverrideRelayAccess(relayKey, licenseKey), "OverrideRelayAccess");
        }

        private static void CallAndHandleFault(Action action, string methodName)
        {
            CallAndHandleFault(() =>
            {
                action();
                return true;
            }, methodName);
        }
    }
}
