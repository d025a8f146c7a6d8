/*
 * Converts one loosely typed entity into a gRPC QuickFixEngineering message for the asset sync.
 * Each source field is checked for presence, read through the TypesMapper helpers and wrapped in a
 * NullableString. Fields the entity lacks are set to null, so callers can tell a missing field
 * apart from one that carries a value.
 */
using Google.Protobuf.WellKnownTypes;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes a dynamic object so that any shape of record can be passed in; which fields are
        /// copied is decided only by the key names tested below.
        /// </summary>
        private static Ralvorix.Asset.GRPC.QuickFixEngineering DynamicToQuickFixEngineering(dynamic entity)
        {
            var qfeGrpc = new Ralvorix.Asset.GRPC.QuickFixEngineering();
            // Every assignment follows the same guard: the dynamic member is read only after
            // CheckFieldExists reports it. A field name that differs from the entity's key yields
            // null rather than a value.
            qfeGrpc.QuickFixEngineeringId = TypesMapper.CheckFieldExists(entity, "quickFixEngineeringId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.quickFixEngineeringId, "quickFixEngineeringId") } : null;
            qfeGrpc.QuickFixEngineeringUnionId = TypesMapper.CheckFieldExists(entity, "quickFixEngineeringUnionId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.quickFixEngineeringUnionId, "quickFixEngineeringUnionId") } : null;
            qfeGrpc.InstalledById = TypesMapper.CheckFieldExists(entity, "installedById") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.installedById, "installedById") } : null;
            qfeGrpc.InstalledOn = TypesMapper.CheckFieldExists(entity, "installedOn") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.installedOn, "installedOn") } : null;
            // Unlike the other fields, this one is read through GetDateTimeProperty, and its
            // result is still stored in a NullableString's Data.
            qfeGrpc.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
            qfeGrpc.Description = TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null;
            qfeGrpc.FixComment = TypesMapper.CheckFieldExists(entity, "fixComment") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.fixComment, "fixComment") } : null;
            qfeGrpc.HotFixId = TypesMapper.CheckFieldExists(entity, "hotFixId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.hotFixId, "hotFixId") } : null;
            qfeGrpc.ServicePackInEffect = TypesMapper.CheckFieldExists(entity, "servicePackInEffect") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.servicePackInEffect, "servicePackInEffect") } : null;
            qfeGrpc.Hash = TypesMapper.CheckFieldExists(entity, "hash") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.hash, "hash") } : null;
            qfeGrpc.InstalledBy = TypesMapper.CheckFieldExists(entity, "installedBy") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.installedBy, "installedBy") } : null;
            // Fields are independent, so their order above does not matter.
            return qfeGrpc;
        }
    }
}
