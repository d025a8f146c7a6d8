/*
 * Converts a dynamically typed record, read by its camel-case member names, into an
 * AzureScanningTargetCredential, copying four integer fields and filling both cloud identifiers
 * through the mapper's helper methods.
 */
using Google.Protobuf.Collections;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{

    /// <summary>
    /// Every cast here is bound at run time, so a missing member or a value that cannot convert to
    /// int fails when the mapper runs rather than at compile time.
    /// </summary>
    private static AzureScanningTargetCredential DynamicToAzureScanningTargetCredential(dynamic entity)
    {
        // Both cloud-identifier helpers receive the whole entity, not a single field.
        return new AzureScanningTargetCredential
        {
            AzureScanningTargetCredentialId = (int)entity.azureScanningTargetCredentialId,
            AzureScanningTargetId = (int)entity.azureScanningTargetId,
            CredentialId = (int)entity.credentialId,
            Priority = (int)entity.priority,
            ScanningTargetCloudId = GetScanningTargetCloudId(entity),
            CredentialCloudId = GetCredentialCloudId(entity)
        };
    }
}
