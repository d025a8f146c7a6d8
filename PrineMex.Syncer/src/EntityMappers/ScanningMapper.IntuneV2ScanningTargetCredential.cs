/*
 * Builds an IntuneV2ScanningTargetCredential from a dynamic entity by copying four fields by name
 * and deriving the two cloud ids through helper methods of this partial class.
 */
using Google.Protobuf;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        private static IntuneV2ScanningTargetCredential DynamicToIntuneV2ScanningTargetCredential(dynamic entity)
        {
            // The entity's members bind at runtime, so a missing member or an unconvertible value
            // throws when this runs, not at compile time.
            return new IntuneV2ScanningTargetCredential()
            {
                ScanningTargetCredentialId = entity.scanningTargetCredentialId,
                ScanningTargetId = entity.scanningTargetId,
                CredId = entity.credId,
                Priority = entity.priority,
                ScanningTargetCloudId = GetScanningTargetCloudId(entity),
                CredentialCloudId = GetCredentialCloudId(entity)
            };
        }
    }
}
