/*
 * Converts a dynamic entity into a VmwareVCenter gRPC message, wrapping each field the entity has
 * in a nullable wrapper and leaving absent fields null. The data center list is built by mapping
 * each element through DynamicToVmwareDataCenter, with installKey passed to every element.
 */
using Ralvorix.Asset.GRPC;
using System.Collections.Generic;
using System.Linq;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static VmwareVCenter DynamicToVmwareVCenter(dynamic entity, string installKey)
    {
        // Each field is read only after CheckFieldExists confirms it, so a missing field gives a
        // null wrapper instead of a member read.
        VmwareVCenter vmwareVCenter = new()
        {
            VmwareVCenterId = TypesMapper.CheckFieldExists(entity, "vmwareVCenterId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareVCenterId, "vmwareVCenterId") } : null,
            ProductInfo = TypesMapper.CheckFieldExists(entity, "productInfo") ? new NullableVmwareProductInfo { Data = DynamicToVmwareProductInfo(entity.productInfo) } : null,
            DataCenters = TypesMapper.CheckFieldExists(entity, "dataCenters") ? new NullableVmwareDataCenterList { Data = DynamicToVmwareDataCenterList(entity.dataCenters, installKey) } : null,
        };

        // Runs after the initializer because the key is built from VmwareVCenterId.Data. When the
        // entity has no vmwareVCenterId field, VmwareVCenterId is null and the key is left unset.
        if (vmwareVCenter.VmwareVCenterId != null)
            vmwareVCenter.VmwareVCenterKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(vmwareVCenter.VmwareVCenterId.Data, "VmwareVCenter", installKey) };

        return vmwareVCenter;
    }

    private static VmwareDataCenterList DynamicToVmwareDataCenterList(dynamic entities, string installKey)
    {
        VmwareDataCenterList vmwareDataCenterList = new();
        // The cast is needed because extension methods such as Select cannot be bound on a dynamic
        // receiver; AddRange enumerates the lazy projection once.
        vmwareDataCenterList.Items.AddRange(((IEnumerable<object>)entities).Select(e => DynamicToVmwareDataCenter(e, installKey)));

        return vmwareDataCenterList;
    }
}
