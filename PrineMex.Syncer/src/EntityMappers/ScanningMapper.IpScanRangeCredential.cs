/*
 * Builds a gRPC IpScanRangeCredential message from a dynamically typed entity, copying four
 * members by name and computing the two cloud identifiers with helper methods that receive the
 * whole entity.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;

using Newtonsoft.Json;
using PrineMex.Logging;
using SimpleInjector;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Members of entity are bound at runtime, so a misspelled or missing member, or a value
        /// that cannot convert to the target field's type, fails only when this method runs.
        /// </summary>
        private static Ralvorix.ScanningAPI.GRPC.IpScanRangeCredential DynamicToIpScanRangeCredential(dynamic entity)
        {
            // The camelCase source members map one-to-one onto the PascalCase message fields.
            return new Ralvorix.ScanningAPI.GRPC.IpScanRangeCredential()
            {
                IpScanRangeId = entity.ipScanRangeId,
                CredentialId = entity.credentialId,
                IpRangeCredentialsId = entity.ipRangeCredentialsId,
                Priority = entity.priority,
                ScanningTargetCloudId = GetScanningTargetCloudId(entity),
                CredentialCloudId = GetCredentialCloudId(entity)
            };
        }
    }
}
