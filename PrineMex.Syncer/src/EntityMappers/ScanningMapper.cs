/*
 * Turns an untyped entity object and its sync header data into one
 * SyncScanningServiceSendOneRequest for the scanning gRPC service. DynamicToEntityRequest starts
 * from GetDefaultEntity, which attaches headers built by ParseHeader when header data is supplied.
 * It then records the entity kind and dispatches on that string to a per-kind DynamicTo converter,
 * which fills the request field of the same name. ParseHeader copies the sync metadata into the
 * gRPC Headers message, converting enums, ids, counts and lists into their wire forms.
 */
using System;
using System.Linq;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;
using PrineMex.Syncer.GrpcSender;
using Google.Protobuf.Collections;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Produces a request that carries only headers; when headersData is null the Headers field
        /// is left unset rather than filled with defaults.
        /// </summary>
        public static SyncScanningServiceSendOneRequest GetDefaultEntity(GrpcHeadersData headersData)
        {
            var result = new SyncScanningServiceSendOneRequest();

            // Headers are optional here; the null check keeps ParseHeader from dereferencing a
            // missing object.
            if (headersData is not null)
                result.Headers = ParseHeader(headersData);

            return result;
        }

        public static SyncScanningServiceSendOneRequest DynamicToEntityRequest(object entity, string kindOfEntity, GrpcHeadersData headersData)
        {
            // Only the entity is checked up front, so a null entity fails before any header or
            // request work is done.
            if (entity is null) throw new ArgumentNullException(nameof(entity));
            var result = GetDefaultEntity(headersData);
            // EntityName is set before the switch, so a request for an unrecognised kind still
            // carries the name it was asked for.
            result.EntityName = kindOfEntity;
            // Matching is exact and case-sensitive. A kind with no case, such as "adsiSchedule" in
            // lower case, falls through without error and returns a request with headers and
            // EntityName but no entity payload. Each case fills only the one field named after its
            // kind.
            switch (kindOfEntity)
            {
                case "AdsiSchedule":
                    result.AdsiSchedule = DynamicToAdsiSchedule(entity);
                    break;
                case "AirWatchScanningTarget":
                    result.AirWatchScanningTarget = DynamicToAirWatchScanningTarget(entity);
                    break;
                case "AirWatchScanningTargetCredential":
                    result.AirWatchScanningTargetCredential = DynamicToAirWatchScanningTargetCredential(entity);
                    break;
                case "AsDomain":
                    result.AsDomain = DynamicToAsDomain(entity);
                    break;
                case "AssetExclusion":
                    result.AssetExclusion = DynamicToAssetExclusion(entity);
                    break;
                case "AssetTypeExclusion":
                    result.AssetTypeExclusion = DynamicToAssetTypeExclusion(entity);
                    break;
                case "AsWorkGroup":
                    result.AsWorkGroup = DynamicToAsWorkGroup(entity);
                    break;
                case "AwsRegion":
                    result.AwsRegion = DynamicToAwsRegion(entity);
                    break;
                case "AwsScanningRegion":
                    result.AwsScanningRegion = DynamicToAwsScanningRegion(entity);
                    break;
                case "AwsScanningRegionCredential":
                    result.AwsScanningRegionCredential = DynamicToAwsScanningRegionCredential(entity);
                    break;
                case "AzureFilter":
                    result.AzureFilter = DynamicToAzureFilter(entity);
                    break;
                case "AzureScanningTarget":
                    result.AzureScanningTarget = DynamicToAzureScanningTarget(entity);
                    break;
                case "AzureScanningTargetCredential":
                    result.AzureScanningTargetCredential = DynamicToAzureScanningTargetCredential(entity);
                    break;
                case "ChromeOsScanningTarget":
                    result.ChromeOsScanningTarget = DynamicToChromeOsScanningTarget(entity);
                    break;
                case "ChromeOsScanningTargetCredential":
                    result.ChromeOsScanningTargetCredential = DynamicToChromeOsScanningTargetCredential(entity);
                    break;
                case "Credential":
                    result.Credential = DynamicToCredential(entity);
                    break;
                case "DomainCredential":
                    result.DomainCredential = DynamicToDomainCredential(entity);
                    break;
                case "DomainExclusion":
                    result.DomainExclusion = DynamicToDomainExclusion(entity);
                    break;
                case "InitialNetworkInterface":
                    result.InitialNetworkInterface = DynamicToInitialNetworkInterface(entity);
                    break;
                case "IntuneScanningTarget":
                    result.IntuneScanningTarget = DynamicToIntuneScanningTarget(entity);
                    break;
                case "IntuneScanningTargetCredential":
                    result.IntuneScanningTargetCredential = DynamicToIntuneScanningTargetCredential(entity);
                    break;
                case "IntuneV2ScanningTarget":
                    result.IntuneV2ScanningTarget = DynamicToIntuneV2ScanningTarget(entity);
                    break;
                case "IntuneV2ScanningTargetCredential":
                    result.IntuneV2ScanningTargetCredential = DynamicToIntuneV2ScanningTargetCredential(entity);
                    break;
                case "IpExclusion":
                    result.IpExclusion = DynamicToIpExclusion(entity);
                    break;
                case "IpScanRange":
                    result.IpScanRange = DynamicToIpScanRange(entity);
                    break;
                case "IpScanRangeCredential":
                    result.IpScanRangeCredential = DynamicToIpScanRangeCredential(entity);
                    break;
                case "O365ScanningTarget":
                    result.O365ScanningTarget = DynamicToO365ScanningTarget(entity);
                    break;
                case "O365ScanningTargetCredential":
                    result.O365ScanningTargetCredential = DynamicToO365ScanningTargetCredential(entity);
                    break;
                case "O365V2ScanningTarget":
                    result.O365V2ScanningTarget = DynamicToO365V2ScanningTarget(entity);
                    break;
                case "O365V2ScanningTargetCredential":
                    result.O365V2ScanningTargetCredential = DynamicToO365V2ScanningTargetCredential(entity);
                    break;
                case "ScanSchedule":
                    result.ScanSchedule = DynamicToScanSchedule(entity);
                    break;
                case "SccmScanningTarget":
                    result.SccmScanningTarget = DynamicToSccmScanningTarget(entity);
                    break;
                case "SccmScanningTargetCredential":
                    result.SccmScanningTargetCredential = DynamicToSccmScanningTargetCredential(entity);
                    break;
                case "UniqueIpCredential":
                    result.UniqueIpCredential = DynamicToUniqueIpCredential(entity);
                    break;
                case "UniqueWindowsCredential":
                    result.UniqueWindowsCredential = DynamicToUniqueWindowsCredential(entity);
                    break;
                case "UserSchedule":
                    result.UserSchedule = DynamicToUserSchedule(entity);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Copies the tracked sync metadata into the gRPC Headers message that GetDefaultEntity
        /// attaches to every request.
        /// </summary>
        private static Headers ParseHeader(GrpcHeadersData headersData)
        {
            // Action is a plain numeric cast, so it relies on the two Action enums sharing values.
            // Only SyncType.FullSync maps to Fulllsync; every other sync type becomes Regularsync.
            // RetryCount is wrapped in NullableInt32, so the retry number is always present, even
            // when it is zero. LastSynced goes through TypesMapper under the property name
            // "lastSynced".
            var result = new Headers
            {
                Action = (Ralvorix.Stream.GRPC.Action)headersData.Action,
                EntityId = headersData.EntityId.ToString(),
                EntityKey = headersData.EntityKey,
                EntityName = headersData.EntityName,
                SyncType = headersData.SyncType.Equals(SyncType.FullSync)
                    ? Ralvorix.Stream.GRPC.SyncType.Fulllsync
                    : Ralvorix.Stream.GRPC.SyncType.Regularsync,
                RetryNumber = new NullableInt32
                {
                    Data = headersData.RetryCount
                },
                LastSynced = TypesMapper.GetDateTimeProperty(headersData.LastSynced, "lastSynced")
            };
            // Policies is attached only when there is at least one entry, so an empty collection
            // leaves the header field unset instead of sending an empty list. Any() needs a
            // non-null collection here.
            if (headersData.Policies.Any())
            {
                // The nullable wrapper and its inner StringList must exist before Items can be
                // filled.
                result.Policies = new NullableStringList
                {
                    Data = new StringList()
                };
                // RepeatedField.Add with a sequence appends every element in order. For example,
                // policies ["a", "b"] become two items.
                result.Policies.Data.Items.Add(headersData.Policies);
            }
            // PropertiesChanged follows the same rule as Policies: an empty set leaves the field
            // unset.
            if (headersData.PropertiesChanged.Any())
            {
                result.PropertiesChanged = new NullableStringList
                {
                    Data = new StringList()
                };
                // Every changed property name is appended in order, as with Policies above.
                result.PropertiesChanged.Data.Items.Add(headersData.PropertiesChanged);
            }

            return result;
        }
    }
}
