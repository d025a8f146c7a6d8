/*
 * Converts dynamic entity records into gRPC messages for the scanning API: one for AWS scanning
 * region credentials and one for Azure filters. Each field is read by name from the dynamic object
 * and cast when the code runs.
 */
using Ralvorix.Model;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.Scanning;
using PrineMex.Logging;
using ScanningAPIGRPC = Ralvorix.ScanningAPI.GRPC;
using Newtonsoft.Json;
using Microsoft.Data.SqlClient;
using Ralvorix.Model.AssetCommon;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Each cast on the dynamic entity is bound at runtime, so a missing or null value fails
        /// there rather than defaulting to zero. The two cloud ids come from helpers that receive
        /// the whole entity.
        /// </summary>
        private static ScanningAPIGRPC.AwsScanningRegionCredential DynamicToAwsScanningRegionCredential(dynamic entity)
        {
            return new ScanningAPIGRPC.AwsScanningRegionCredential()
            {
                AwsScanningRegionCredentialId = (int)entity.awsScanningRegionCredentialId,
                AwsScanningRegionId = (int)entity.awsScanningRegionId,
                CredentialId = (int)entity.credentialId,
                Priority = (int)entity.priority,
                ScanningTargetCloudId = GetScanningTargetCloudId(entity),
                CredentialCloudId = GetCredentialCloudId(entity)
            };
        }

        /// <summary>
        /// Copies the four filter fields one to one. FilterType is kept as a plain int, with no
        /// mapping to named values.
        /// </summary>
        private static ScanningAPIGRPC.AzureFilter DynamicToAzureFilter(dynamic entity)
        {
            return new ScanningAPIGRPC.AzureFilter()
            {
                AzureFilterId = (int)entity.azureFilterId,
                ScanningTargetId = (int)entity.scanningTargetId,
                Filter = (string)entity.filter,
                FilterType = (int)entity.filterType
            };
        }
    }
}
