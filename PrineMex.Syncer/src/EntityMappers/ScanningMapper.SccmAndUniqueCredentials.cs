/*
 * Turns loosely typed dynamic records into SCCM scanning-target credentials and unique IP or
 * Windows credentials. Each field is copied by its camelCase member name, and cloud ids come from
 * GetCredentialCloudId or GetScanningTargetCloudId. The methods are stateless and independent of
 * each other.
 */
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using Ralvorix.ScanningAPI.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Member reads are bound at run time, so a missing member or a value that cannot convert
        /// to the property type fails only when this runs.
        /// </summary>
        private static SccmScanningTargetCredential DynamicToSccmScanningTargetCredential(dynamic entity)
        {
            return new SccmScanningTargetCredential
                   {
                       ScanningTargetCredentialId    = entity.scanningTargetCredentialId,
                       ScanningTargetId              = entity.scanningTargetId,
                       CredId                        = entity.credId,
                       Priority                      = entity.priority,
                       ScanningTargetCloudId         = GetScanningTargetCloudId(entity),
                       CredentialCloudId             = GetCredentialCloudId(entity),
                   };
        }

        /// <summary>
        /// No scanning target is involved here: the credential is keyed by an IP address and
        /// carries its own priority.
        /// </summary>
        private static UniqueIpCredential DynamicToUniqueIpCredential(dynamic entity)
        {
            return new UniqueIpCredential
                   {
                       Ipaddress                    = entity.ipaddress,
                       CredentialId                 = entity.credentialId,
                       Priority                     = entity.priority,
                       UniqueIPCredentialsId        = entity.uniqueIPCredentialsId,
                       CredentialCloudId            = GetCredentialCloudId(entity),
                   };
        }

        /// <summary>
        /// Windows credentials carry no priority; only the asset, credential, record id and derived
        /// cloud id are set.
        /// </summary>
        private static UniqueWindowsCredential DynamicToUniqueWindowsCredential(dynamic entity)
        {
            return new UniqueWindowsCredential
                   {
                       AssetUnique = entity.assetUnique,
                       CredentialId = entity.credentialId,
                       UniqueWindowsCredentialsId = entity.uniqueWindowsCredentialsId,
                       CredentialCloudId = GetCredentialCloudId(entity),
                   };
        }
    }
}
