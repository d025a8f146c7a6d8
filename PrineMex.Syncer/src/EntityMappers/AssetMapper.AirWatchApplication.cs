/*
 * Converts a loosely typed application record into an AirWatchApplication message for the asset
 * gRPC contract, one property at a time. Each property is set only when the source carries the
 * matching field, so absent fields stay null.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The conditional operator evaluates only one branch, so a dynamic member such as entity.name
    /// is read only after CheckFieldExists confirms the field is present.
    /// </summary>
    private static AirWatchApplication DynamicToAirWatchApplication(dynamic entity)
    {
        AirWatchApplication airWatchApplication = new AirWatchApplication();

        // A missing field yields null rather than a wrapper around an empty value, which keeps
        // "absent" distinct from "present but blank".
        airWatchApplication.Name = TypesMapper.CheckFieldExists(entity, "name")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
            : null;

        airWatchApplication.Version = TypesMapper.CheckFieldExists(entity, "version")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") }
            : null;

        airWatchApplication.BuildVersion = TypesMapper.CheckFieldExists(entity, "buildVersion")
            ? new NullableString
                { Data = TypesMapper.GetStringProperty(entity.buildVersion, "buildVersion") }
            : null;

        airWatchApplication.Status = TypesMapper.CheckFieldExists(entity, "status")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }
            : null;

        // Size is carried as text, with no numeric conversion.
        airWatchApplication.Size = TypesMapper.CheckFieldExists(entity, "size")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") }
            : null;

        airWatchApplication.ApplicationIdentifier =
            TypesMapper.CheckFieldExists(entity, "applicationIdentifier")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.applicationIdentifier, "applicationIdentifier") }
                : null;

        airWatchApplication.Type = TypesMapper.CheckFieldExists(entity, "type")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") }
            : null;

        // This is the only non-string field, and its dynamic result is converted to the bool Data
        // at runtime.
        airWatchApplication.IsManaged = TypesMapper.CheckFieldExists(entity, "isManaged")
            ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isManaged, "isManaged") }
            : null;

        // LastChanged stays a string, with no date parsing.
        airWatchApplication.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
            : null;

        // If the entity has none of these fields, every property is left null.
        return airWatchApplication;
    }
}
