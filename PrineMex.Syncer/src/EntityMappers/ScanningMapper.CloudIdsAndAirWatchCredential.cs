/*
 * Builds an AirWatch scanning-target credential message from a dynamic entity, copying four fields
 * directly and wrapping the two optional cloud ids.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    private static NullableString GetCredentialCloudId(dynamic entity)
    {
        // Yields null rather than an empty wrapper when the field check fails, so an absent cloud
        // id stays distinguishable from a present one.
        return TypesMapper.CheckFieldExists(entity, "credentialCloudId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.credentialCloudId, "credentialCloudId") }
            : null;
    }

    private static NullableString GetScanningTargetCloudId(dynamic entity)
    {
        return TypesMapper.CheckFieldExists(entity, "scanningTargetCloudId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.scanningTargetCloudId, "scanningTargetCloudId") }
            : null;
    }

    private static AirWatchScanningTargetCredential DynamicToAirWatchScanningTargetCredential(dynamic entity)
    {
        // Members of the dynamic entity bind at runtime, so a missing or mistyped field fails only
        // when this runs.
        return new AirWatchScanningTargetCredential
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
