/*
 * Builds the gRPC TapeDrive message from a dynamically typed tape-drive record: each property is
 * filled only when CheckFieldExists finds the field, and is wrapped in a nullable message, so
 * absent fields stay null instead of taking default values.
 */
namespace PrineMex.Syncer.EntityMappers;

using System.Collections.Concurrent;
using Google.Protobuf.WellKnownTypes;

using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Scanning;
using Ralvorix.Stream.GRPC;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using static PrineMex.Syncer.EntityMappers.TypesMapper;

public static partial class AssetMapper
{
    /// <summary>
    /// Each present field goes through an explicit cast that is bound at runtime against the
    /// value's actual type, so a present value that cannot convert makes the whole mapping throw
    /// rather than skipping that field. The trailing ! only silences nullable warnings and checks
    /// nothing at runtime.
    /// </summary>
    private static TapeDrive DynamicToTapeDrive(dynamic entity)
    {
        // Every numeric field, including counts and sizes, is carried as float, which holds
        // integers exactly only up to 16,777,216; for example, a maxMediaSize of 16,777,217 comes
        // out as 16,777,216. Field names are looked up in camelCase, so a record keyed differently
        // maps to all nulls.
        return new TapeDrive
        {
            TapeDriveId = CheckFieldExists(entity, "tapeDriveId")
                ? new NullableString { Data = (string)entity.tapeDriveId! }
                : null,
            AvailabilityId = CheckFieldExists(entity, "availabilityId")
                ? new NullableString { Data = (string)entity.availabilityId! }
                : null,
            Capability = CheckFieldExists(entity, "capability")
                ? new NullableString { Data = (string)entity.capability! }
                : null,
            Caption = CheckFieldExists(entity, "caption")
                ? new NullableString { Data = (string)entity.caption! }
                : null,
            Compression = CheckFieldExists(entity, "compression")
                ? new NullableFloat { Data = (float)entity.compression! }
                : null,
            DefaultBlockSize = CheckFieldExists(entity, "defaultBlockSize")
                ? new NullableFloat { Data = (float)entity.defaultBlockSize! }
                : null,
            Manufacturer = CheckFieldExists(entity, "manufacturer")
                ? new NullableString { Data = (string)entity.manufacturer! }
                : null,
            MaxBlockSize = CheckFieldExists(entity, "maxBlockSize")
                ? new NullableFloat { Data = (float)entity.maxBlockSize! }
                : null,
            MaxMediaSize = CheckFieldExists(entity, "maxMediaSize")
                ? new NullableFloat { Data = (float)entity.maxMediaSize! }
                : null,
            MaxPartitionCount = CheckFieldExists(entity, "maxPartitionCount")
                ? new NullableFloat { Data = (float)entity.maxPartitionCount! }
                : null,
            MediaType = CheckFieldExists(entity, "mediaType")
                ? new NullableString { Data = (string)entity.mediaType! }
                : null,
            MinBlockSize = CheckFieldExists(entity, "minBlockSize")
                ? new NullableFloat { Data = (float)entity.minBlockSize! }
                : null,
            NeedsCleaning = CheckFieldExists(entity, "needsCleaning")
                ? new NullableBool { Data = (bool)entity.needsCleaning! }
                : null,
            NumberOfMediaSupported = CheckFieldExists(entity, "numberOfMediaSupported")
                ? new NullableFloat { Data = (float)entity.numberOfMediaSupported! }
                : null,
            Padding = CheckFieldExists(entity, "padding")
                ? new NullableFloat { Data = (float)entity.padding! }
                : null,
            LastChanged = CheckFieldExists(entity, "lastChanged")
                ? new NullableString { Data = (string)entity.lastChanged! }
                : null,
        };
    }
}
