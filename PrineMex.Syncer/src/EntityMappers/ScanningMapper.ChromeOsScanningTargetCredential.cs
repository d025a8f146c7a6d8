using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        // -----------------------------------------------
        // ChromeOS Scanning Target Credential
        // -----------------------------------------------
        private static ChromeOsScanningTargetCredential DynamicToChromeOsScanningTargetCredential(dynamic entity) =>
            new()
            {
                ScanningTargetCredentialId = entity.scanningTargetCredentialId,
                ScanningTargetId = entity.scanningTargetId,
                CredId = entity.credId,
                Priority = entity.priority,
                ScanningTargetCloudId = GetScanningTargetCloudId(entity),
                CredentialCloudId = GetCredentialCloudId(entity),
            };

    }
}
