/*
 * Builds an Asset gRPC Service message from a dynamic entity, copying each known field only when
 * TypesMapper.CheckFieldExists reports it on the source. Each copied value goes through a
 * TypesMapper getter and is wrapped in a nullable message type. Text fields go through
 * GetStringProperty into Stream's NullableString, flags go through GetDefaultProperty into Asset's
 * NullableBool, and lastChanged goes through GetDateTimeProperty. The method is private, so other
 * members of the partial AssetMapper class call it.
 */
using PrineMex.Syncer.EntityMappers;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Ralvorix.Asset.GRPC.Service DynamicToService(dynamic entity)
        {
            // Starts empty; a field whose check fails leaves its wrapper property unassigned,
            // rather than holding a wrapper with a default value.
            var dynamicEntity = new Ralvorix.Asset.GRPC.Service();

            // Each block uses the same camelCase key three times: in the existence check, in the
            // dynamic member access, and as the name passed to the getter. Renaming one of them
            // without the others makes the check and the value read disagree.
            if (TypesMapper.CheckFieldExists(entity, "serviceId"))
                dynamicEntity.ServiceId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serviceId, "serviceId") };

            if (TypesMapper.CheckFieldExists(entity, "serviceUnionId"))
                dynamicEntity.ServiceUnionId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serviceUnionId, "serviceUnionId") };

            // The flags use Asset's NullableBool, while the text fields use Stream's
            // NullableString, so the two wrapper types come from different gRPC namespaces.
            if (TypesMapper.CheckFieldExists(entity, "acceptPause"))
                dynamicEntity.AcceptPause = new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.acceptPause, "acceptPause") };

            if (TypesMapper.CheckFieldExists(entity, "acceptStop"))
                dynamicEntity.AcceptStop = new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.acceptStop, "acceptStop") };

            if (TypesMapper.CheckFieldExists(entity, "desktopInteract"))
                dynamicEntity.DesktopInteract = new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.desktopInteract, "desktopInteract") };

            if (TypesMapper.CheckFieldExists(entity, "started"))
                dynamicEntity.Started = new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.started, "started") };

            if (TypesMapper.CheckFieldExists(entity, "serviceStartModeId"))
                dynamicEntity.ServiceStartModeId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serviceStartModeId, "serviceStartModeId") };

            if (TypesMapper.CheckFieldExists(entity, "serviceStateId"))
                dynamicEntity.ServiceStateId = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serviceStateId, "serviceStateId") };

            // The date value from GetDateTimeProperty is stored in a NullableString, so it must be
            // assignable to that wrapper's Data.
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
                dynamicEntity.LastChanged = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") };

            if (TypesMapper.CheckFieldExists(entity, "caption"))
                dynamicEntity.Caption = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") };

            if (TypesMapper.CheckFieldExists(entity, "name"))
                dynamicEntity.Name = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };

            if (TypesMapper.CheckFieldExists(entity, "pathName"))
                dynamicEntity.PathName = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.pathName, "pathName") };

            if (TypesMapper.CheckFieldExists(entity, "startName"))
                dynamicEntity.StartName = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.startName, "startName") };

            if (TypesMapper.CheckFieldExists(entity, "hash"))
                dynamicEntity.Hash = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.hash, "hash") };

            // startMode and state are read from their own keys, separate from serviceStartModeId
            // and serviceStateId, and either pair may be present without the other.
            if (TypesMapper.CheckFieldExists(entity, "startMode"))
                dynamicEntity.StartMode = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.startMode, "startMode") };

            if (TypesMapper.CheckFieldExists(entity, "state"))
                dynamicEntity.State = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") };

            // Returns the message with only the fields that passed their checks set.
            return dynamicEntity;
        }
    }
}
