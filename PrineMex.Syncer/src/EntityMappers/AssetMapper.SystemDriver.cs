/*
 * Builds a SystemDriver gRPC message from a dynamic entity by copying eight named fields. Each
 * field is copied only when TypesMapper.CheckFieldExists reports it on the entity, and is then
 * wrapped in a NullableString. LastChanged is read with GetDateTimeProperty but is still stored as
 * a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Microsoft.Data.SqlClient;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because the entity is dynamic, a member access such as entity.caption binds at run time, and
    /// the conditional evaluates it only after the existence check succeeds.
    /// </summary>
    private static SystemDriver DynamicToSystemDriver(dynamic entity)
    {
        // A missing field leaves its property null, while a present field always gets a
        // NullableString wrapper, whatever its Data holds.
        SystemDriver systemDriver = new SystemDriver
        {
            SystemDriverId = TypesMapper.CheckFieldExists(entity, "systemDriverId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.systemDriverId, "systemDriverId") } : null,
            Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
            PathName = TypesMapper.CheckFieldExists(entity, "pathName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.pathName, "pathName") } : null,
            ServiceType = TypesMapper.CheckFieldExists(entity, "serviceType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.serviceType, "serviceType") } : null,
            StartMode = TypesMapper.CheckFieldExists(entity, "startMode") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.startMode, "startMode") } : null,
            State = TypesMapper.CheckFieldExists(entity, "state") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
        };

        // The message comes back with only the fields found on the entity set.
        return systemDriver;
    }
}
