/*
 * Turns a loosely typed entity into a VmwareDataCenter gRPC message. Each of four string fields is
 * wrapped in a NullableString only when the entity carries it. The data-center and vCenter ids are
 * then passed with the install key to KeyMapper to fill the two key fields.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static VmwareDataCenter DynamicToDeprecatedVmwareDataCenter(dynamic entity, string installKey)
        {
            var model = new VmwareDataCenter();

            // A field missing from the entity leaves its model property unset rather than wrapped
            // around an empty value.
            if (TypesMapper.CheckFieldExists(entity, "vmwareDataCenterId"))
                model.VmwareDataCenterId = new NullableString
                {
                    Data = TypesMapper
                        .GetStringProperty(entity.vmwareDataCenterId, "vmwareDataCenterId")
                };

            if (TypesMapper.CheckFieldExists(entity, "internalKey"))
                model.InternalKey = new NullableString
                {
                    Data = TypesMapper
                        .GetStringProperty(entity.internalKey, "internalKey")
                };

            if (TypesMapper.CheckFieldExists(entity, "name"))
                model.Name = new NullableString
                {
                    Data = TypesMapper
                        .GetStringProperty(entity.name, "name")
                };

            if (TypesMapper.CheckFieldExists(entity, "vmwareVCenterId"))
                model.VmwareVCenterId = new NullableString
                {
                    Data = TypesMapper
                        .GetStringProperty(entity.vmwareVCenterId, "vmwareVCenterId")
                };

            // The data-center key comes from the copied id, the "VmwareDataCenter" label and
            // installKey.
            model.VmwareDataCenterKey = new NullableString { Data = KeyMapper.BuildKey(model.VmwareDataCenterId.Data, "VmwareDataCenter", installKey) };

            // The vCenter key is filled only when a vCenter id was copied, so an entity without
            // vmwareVCenterId leaves both vCenter fields unset.
            if (model.VmwareVCenterId != null)
                model.VmwareVCenterKey = new NullableString { Data = KeyMapper.BuildKey(model.VmwareVCenterId.Data, "VmwareVCenter", installKey) };

            return model;
        }
    }
}
