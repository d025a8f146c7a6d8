/*
 * Converts a dynamically typed entity into a VmwareProductInfo gRPC message as one part of the
 * partial AssetMapper class. Each string field is copied only when the entity reports the field
 * present, wrapped in a NullableString, and otherwise left null. After copying, key fields are
 * derived through KeyMapper.BuildKey from the copied ids, an entity type name and the caller's
 * installKey, so the key steps depend on the id fields having been filled first.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is passed unchanged to every key built here. The entity is reached only
        /// through TypesMapper.CheckFieldExists and TypesMapper.GetStringProperty, which receives
        /// both the member value and its name for each field.
        /// </summary>
        private static VmwareProductInfo DynamicToDeprecatedVmwareProductInfo(dynamic entity, string installKey)
        {
            // Every initializer follows one pattern: test the named member, then convert it. A
            // member missing from the entity yields null for that field rather than an empty
            // NullableString. The vmwareProductInfoKey copied here is overwritten two steps below.
            VmwareProductInfo grpcVmwareProductInfo = new VmwareProductInfo
            {
                VmwareProductInfoId = TypesMapper.CheckFieldExists(entity, "vmwareProductInfoId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareProductInfoId, "vmwareProductInfoId") } : null,
                VmwareServerId = TypesMapper.CheckFieldExists(entity, "vmwareServerId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareServerId, "vmwareServerId") } : null,
                VmwareVCenterId = TypesMapper.CheckFieldExists(entity, "vmwareVCenterId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareVCenterId, "vmwareVCenterId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                ApiType = TypesMapper.CheckFieldExists(entity, "apiType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.apiType, "apiType") } : null,
                ApiVersion = TypesMapper.CheckFieldExists(entity, "apiVersion") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.apiVersion, "apiVersion") } : null,
                Build = TypesMapper.CheckFieldExists(entity, "build") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.build, "build") } : null,
                FullName = TypesMapper.CheckFieldExists(entity, "fullName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.fullName, "fullName") } : null,
                InstanceUuid = TypesMapper.CheckFieldExists(entity, "instanceUuid") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.instanceUuid, "instanceUuid") } : null,
                LicenseProductName = TypesMapper.CheckFieldExists(entity, "licenseProductName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.licenseProductName, "licenseProductName") } : null,
                LicenseProductVersion = TypesMapper.CheckFieldExists(entity, "licenseProductVersion") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.licenseProductVersion, "licenseProductVersion") } : null,
                Localebuild = TypesMapper.CheckFieldExists(entity, "localebuild") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.localebuild, "localebuild") } : null,
                LocaleVersion = TypesMapper.CheckFieldExists(entity, "localeVersion") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.localeVersion, "localeVersion") } : null,
                OperatingSystemType = TypesMapper.CheckFieldExists(entity, "operatingSystemType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.operatingSystemType, "operatingSystemType") } : null,
                ProductLineId = TypesMapper.CheckFieldExists(entity, "productLineId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.productLineId, "productLineId") } : null,
                Vendor = TypesMapper.CheckFieldExists(entity, "vendor") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vendor, "vendor") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                VmwareProductInfoKey = TypesMapper.CheckFieldExists(entity, "vmwareProductInfoKey") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareProductInfoKey, "vmwareProductInfoKey") } : null,
            };

            // The derived key replaces whatever vmwareProductInfoKey the entity carried.
            // VmwareProductInfoId.Data is read without a null check, so the entity is expected to
            // contain vmwareProductInfoId; for example, id "42" with install key K gives
            // BuildKey("42", "VmwareProductInfo", K).
            grpcVmwareProductInfo.VmwareProductInfoKey = new NullableString { Data = KeyMapper.BuildKey(grpcVmwareProductInfo.VmwareProductInfoId.Data, "VmwareProductInfo", installKey) };
            // The vCenter key is built only when vmwareVCenterId was present; otherwise
            // VmwareVCenterKey stays at its unset default. No key is derived from VmwareServerId.
            if (grpcVmwareProductInfo.VmwareVCenterId != null)
                grpcVmwareProductInfo.VmwareVCenterKey = new NullableString { Data = KeyMapper.BuildKey(grpcVmwareProductInfo.VmwareVCenterId.Data, "VmwareVCenter", installKey) };

            // A new message is built on each call, and nothing on the entity is assigned here.
            return grpcVmwareProductInfo;
        }
    }
}
