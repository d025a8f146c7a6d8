/*
 * Builds a gRPC CitrixPci message from a dynamic entity by copying five string fields. Each field
 * present on the entity is wrapped in a NullableString, and an absent field leaves that message
 * property null.
 */
using Ralvorix.AssetCommon.GRPC;
using Stream = Ralvorix.Stream;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so each member access below is resolved at runtime.
        /// </summary>
        private static Ralvorix.Asset.GRPC.CitrixPci DynamicToCitrixPci(dynamic entity)
        {
            #region CitrixPci

            var citrixPci = new Ralvorix.Asset.GRPC.CitrixPci();
            // The field check runs first, so entity.className is read only when the check passes.
            // If the check fails, ClassName stays null rather than holding an empty wrapper.
            citrixPci.ClassName = TypesMapper.CheckFieldExists(entity, "className") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.className, "className") } : null;
            citrixPci.DeviceName = TypesMapper.CheckFieldExists(entity, "deviceName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.deviceName, "deviceName") } : null;
            citrixPci.SubSystemDeviceName = TypesMapper.CheckFieldExists(entity, "subSystemDeviceName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.subSystemDeviceName, "subSystemDeviceName") } : null;
            citrixPci.SubSystemVendorName = TypesMapper.CheckFieldExists(entity, "subSystemVendorName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.subSystemVendorName, "subSystemVendorName") } : null;
            citrixPci.VendorName = TypesMapper.CheckFieldExists(entity, "vendorName") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.vendorName, "vendorName") } : null;
            return citrixPci;
            #endregion
        }
    }
}
