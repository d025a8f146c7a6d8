/*
 * Builds an IntuneScanningTargetCredential message from a loosely typed entity by copying four
 * fields as they are and getting both cloud ids from shared helpers.
 */
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Members are bound at runtime, so a missing or mistyped property on entity fails with a
    /// runtime binder error rather than at compile time.
    /// </summary>
    private static IntuneScanningTargetCredential DynamicToIntuneScanningTargetCredential(dynamic entity) => new()
    {
        IntuneScanningTargetCredentialId = entity.intuneScanningTargetCredentialId,
        ScanningTargetId                 = entity.scanningTargetId,
        CredId                           = entity.credId,
        Priority                         = entity.priority,
        ScanningTargetCloudId            = GetScanningTargetCloudId(entity),
        CredentialCloudId                = GetCredentialCloudId(entity)
    };
}
