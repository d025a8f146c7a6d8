/*
 * Builds a gRPC O365V2ScanningTargetCredential message from a dynamic record, copying its ids and
 * priority by property name and filling both cloud ids through helper calls.
 */
using System.Linq.Expressions;
using Ralvorix.Stream.GRPC;
using ScanningAPI = Ralvorix.ScanningAPI;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Scanning mapper
    /// </summary>
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// DynamicToO365V2ScanningTargetCredential
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        static ScanningAPI.GRPC.O365V2ScanningTargetCredential DynamicToO365V2ScanningTargetCredential(dynamic entity)
        {
            // Members of entity are bound at runtime, so a misspelled camel-case name or an
            // incompatible value type fails only when this runs, not at compile time.
            return new ScanningAPI.GRPC.O365V2ScanningTargetCredential()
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
}
