using Google.Protobuf;
// using Github; (no file holds this name)
// using Ralvorix.Cloud.GRPC; (no file holds this name)
// using Ralvorix.MasterData.GRPC; (no file holds this name)
// using Ralvorix.Model.Asset.Base; (no file holds this name)
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
// using Ralvorix.Model.Sites; (no file holds this name)
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Sync.GRPC;
// using Ralvorix.Sync.GRPC.MasterData; (no file holds this name)
// using Ralvorix.Sync.GRPC.Scanning_V2; (no file holds this name)
// using Ralvorix.Sync.GRPC.Sites; (no file holds this name)
// using ValidationStatus = Ralvorix.AssetAPI.GRPC.ValidationStatus; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Maps one loosely typed row to the sync message. The row must expose
        /// scanningTargetCredentialId, scanningTargetId, credId and priority; a missing member
        /// fails at run time, not compile time, because access on dynamic is resolved late.
        /// </summary>
        private static IntuneV2ScanningTargetCredential DynamicToIntuneV2ScanningTargetCredential(dynamic entity)
        {
            // Both cloud ids come from helpers given the whole row, so the message carries local
            // and cloud identifiers together.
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
