/*
 * Converts a dynamically typed record into a gRPC O365 scanning-target credential message, copying
 * four fields and deriving both cloud IDs from the whole record.
 */
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using Ralvorix.Model.User;
using ScanningAPI = Ralvorix.ScanningAPI;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Members bind at run time, so a missing property or an unconvertible value throws instead
        /// of failing compilation.
        /// </summary>
        private static ScanningAPI.GRPC.O365ScanningTargetCredential DynamicToO365ScanningTargetCredential(dynamic entity) {
         return new ScanningAPI.GRPC.O365ScanningTargetCredential {
         O365ScanningTargetCredentialId = entity.o365ScanningTargetCredentialId,
         O365ScanningTargetId = entity.o365ScanningTargetId,
         CredentialId = entity.credentialId,
         Priority = entity.priority,
         ScanningTargetCloudId = GetScanningTargetCloudId(entity),
         CredentialCloudId = GetCredentialCloudId(entity)
         };
         }
    }
}
