/*
 * Builds a gRPC SharePermission message from a dynamic entity, as part of the static AssetMapper.
 * Each of the seven fields is copied only when CheckFieldExists finds it on the entity; otherwise
 * that message field is left null rather than wrapped.
 */
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using Timestamp = Google.Protobuf.WellKnownTypes.Timestamp;



namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region ShareInfo shares
        /// <summary>
        /// Takes the entity as dynamic, so member access such as entity.trustee binds at run time;
        /// the existence check runs before each access.
        /// </summary>
        static Ralvorix.Asset.GRPC.SharePermission DynamicToSharePermission(dynamic entity)
        {
            Ralvorix.Asset.GRPC.SharePermission item1 = new Ralvorix.Asset.GRPC.SharePermission();
            // Every field follows the same pattern: check for its camelCase name, read it with the
            // helper for its type, and wrap the value.
            item1.SharePermissionId = TypesMapper.CheckFieldExists(entity, "sharePermissionId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.sharePermissionId, "sharePermissionId") } : null;
            item1.Trustee = TypesMapper.CheckFieldExists(entity, "trustee") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.trustee, "trustee") } : null;
            // The four access flags are read with GetDefaultProperty and each goes into its own
            // NullableBool wrapper.
            item1.ReadAccess = TypesMapper.CheckFieldExists(entity, "readAccess") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.readAccess, "readAccess") } : null;
            item1.WriteAccess = TypesMapper.CheckFieldExists(entity, "writeAccess") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.writeAccess, "writeAccess") } : null;
            item1.FullAccess = TypesMapper.CheckFieldExists(entity, "fullAccess") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.fullAccess, "fullAccess") } : null;
            item1.DenyAccess = TypesMapper.CheckFieldExists(entity, "denyAccess") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.denyAccess, "denyAccess") } : null;
            // The change time is carried in a NullableString, not in the imported Timestamp type.
            item1.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
            return item1;
        }
        #endregion ShareInfo
    }
}
