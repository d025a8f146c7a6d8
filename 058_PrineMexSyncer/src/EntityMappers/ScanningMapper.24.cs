using Google.Protobuf;
using Github;
using Ralvorix.Cloud.GRPC;
using Ralvorix.MasterData.GRPC;
using Ralvorix.Model.Asset.Base;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Sites;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.Sync.GRPC.MasterData;
using Ralvorix.Sync.GRPC.Scanning_V2;
using Ralvorix.Sync.GRPC.Sites;
using ValidationStatus = Ralvorix.AssetAPI.GRPC.ValidationStatus;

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
