/*
 * Builds a VmwareGuest gRPC message from a dynamic entity by copying each field that the entity
 * has into a nullable wrapper and leaving each missing field null. Strings are read through
 * GetStringProperty and numbers through GetDefaultProperty, both from TypesMapper. The nested
 * network and snapshot collections are handed to the list mappers of the same partial class. After
 * the copy, keys are derived from the copied ids and the install key with KeyMapper.BuildKey: the
 * guest key every time, and the asset and datastore override keys only when their ids were
 * present.
 */
namespace PrineMex.Syncer.EntityMappers {
    using System;
    using Ralvorix.Asset.GRPC;
    using Ralvorix.Stream.GRPC;
    using static PrineMex.Syncer.EntityMappers.TypesMapper;

    public static partial class AssetMapper  {
        /// <summary>
        /// The entity must carry vmwareGuestId: if it is missing, VmwareGuestId stays null and
        /// reading its Data when the guest key is built throws a NullReferenceException. The
        /// installKey is passed to every key this method builds, so guests from different installs
        /// get different keys for the same id.
        /// </summary>
        private static VmwareGuest DynamicToDeprecatedVmwareGuest(dynamic entity, string installKey) {
            // Every property follows one pattern: CheckFieldExists decides presence, and only a
            // present field gets a wrapper, so a consumer can tell an absent field (null wrapper)
            // from one present with an empty or default value. Memory and the tool status fields
            // go into NullableFloat, while counts and assetType go into NullableInt64; isRunning
            // is kept as a string. The datastoreClusterDrsVmOverrideKey copied here is replaced
            // further down whenever an override id is present.
            VmwareGuest result = new VmwareGuest {
                VmwareGuestId = CheckFieldExists(typeof(TypesMapper), entity, "vmwareGuestId") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.vmwareGuestId, "vmwareGuestId")} : null,
                Name = CheckFieldExists(typeof(TypesMapper), entity, "name") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.name, "name")} : null,
                Memory = CheckFieldExists(typeof(TypesMapper), entity, "memory") ? new NullableFloat {Data = GetDefaultProperty(typeof(TypesMapper), entity.memory, "memory")} : null,
                IsRunning = CheckFieldExists(typeof(TypesMapper), entity, "isRunning") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.isRunning, "isRunning")} : null,
                LastChanged = CheckFieldExists(typeof(TypesMapper), entity, "lastChanged") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.lastChanged, "lastChanged")} : null,
                ToolsRunningStatus = CheckFieldExists(typeof(TypesMapper), entity, "toolsRunningStatus") ? new NullableFloat {Data = GetDefaultProperty(typeof(TypesMapper), entity.toolsRunningStatus, "toolsRunningStatus")} : null,
                ToolsVersion = CheckFieldExists(typeof(TypesMapper), entity, "toolsVersion") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.toolsVersion, "toolsVersion")} : null,
                ToolsVersionStatus = CheckFieldExists(typeof(TypesMapper), entity, "toolsVersionStatus") ? new NullableFloat {Data = GetDefaultProperty(typeof(TypesMapper), entity.toolsVersionStatus, "toolsVersionStatus")} : null,
                ToolsStatus = CheckFieldExists(typeof(TypesMapper), entity, "toolsStatus") ? new NullableFloat {Data = GetDefaultProperty(typeof(TypesMapper), entity.toolsStatus, "toolsStatus")} : null,
                CpuCount = CheckFieldExists(typeof(TypesMapper), entity, "cpuCount") ? new NullableInt64 {Data = GetDefaultProperty(typeof(TypesMapper), entity.cpuCount, "cpuCount")} : null,
                VmwareServerId = CheckFieldExists(typeof(TypesMapper), entity, "vmwareServerId") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.vmwareServerId, "vmwareServerId")} : null,
                MacAddress = CheckFieldExists(typeof(TypesMapper), entity, "macAddress") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.macAddress, "macAddress")} : null,
                InternalKey = CheckFieldExists(typeof(TypesMapper), entity, "internalKey") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.internalKey, "internalKey")} : null,
                EsxiKey = CheckFieldExists(typeof(TypesMapper), entity, "esxiKey") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.esxiKey, "esxiKey")} : null,
                BootTime = CheckFieldExists(typeof(TypesMapper), entity, "bootTime") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.bootTime, "bootTime")} : null,
                GuestKey = CheckFieldExists(typeof(TypesMapper), entity, "guestKey") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.guestKey, "guestKey")} : null,
                GuestFullName = CheckFieldExists(typeof(TypesMapper), entity, "guestFullName") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.guestFullName, "guestFullName")} : null,
                HostName = CheckFieldExists(typeof(TypesMapper), entity, "hostName") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.hostName, "hostName")} : null,
                Version = CheckFieldExists(typeof(TypesMapper), entity, "version") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.version, "version")} : null,
                Ipv4Address = CheckFieldExists(typeof(TypesMapper), entity, "ipv4Address") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.ipv4Address, "ipv4Address")} : null,
                NumEthernetCards = CheckFieldExists(typeof(TypesMapper), entity, "numEthernetCards") ? new NullableInt64 {Data = GetDefaultProperty(typeof(TypesMapper), entity.numEthernetCards, "numEthernetCards")} : null,
                NumVirtualDisks = CheckFieldExists(typeof(TypesMapper), entity, "numVirtualDisks") ? new NullableInt64 {Data = GetDefaultProperty(typeof(TypesMapper), entity.numVirtualDisks, "numVirtualDisks")} : null,
                Uuid = CheckFieldExists(typeof(TypesMapper), entity, "uuid") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.uuid, "uuid")} : null,
                InstanceUuid = CheckFieldExists(typeof(TypesMapper), entity, "instanceUuid") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.instanceUuid, "instanceUuid")} : null,
                UnSharedStorage = CheckFieldExists(typeof(TypesMapper), entity, "unSharedStorage") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.unSharedStorage, "unSharedStorage")} : null,
                DatastoreClusterDrsVmOverrideId = CheckFieldExists(typeof(TypesMapper), entity, "datastoreClusterDrsVmOverrideId") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.datastoreClusterDrsVmOverrideId, "datastoreClusterDrsVmOverrideId")} : null,
                AssetType = CheckFieldExists(typeof(TypesMapper), entity, "assetType") ? new NullableInt64 {Data = GetDefaultProperty(typeof(TypesMapper), entity.assetType, "assetType")} : null,
                DatastoreClusterDrsVmOverrideKey = CheckFieldExists(typeof(TypesMapper), entity, "datastoreClusterDrsVmOverrideKey") ? new NullableString {Data = GetStringProperty(typeof(TypesMapper), entity.datastoreClusterDrsVmOverrideKey, "datastoreClusterDrsVmOverrideKey")} : null,
                VmwareGuestNetworks = CheckFieldExists(typeof(TypesMapper), entity, "vmwareGuestNetworks") ? new NullableVmwareGuestNetworkList { Data = DynamicToDeprecatedVmwareGuestNetworkList(entity.vmwareGuestNetworks)} : null,
                VmwareGuestSnapshots = CheckFieldExists(typeof(TypesMapper), entity, "vmwareGuestSnapshots") ? new NullableVmwareGuestSnapshotList { Data = DynamicToDeprecatedVmwareGuestSnapshotList(entity.vmwareGuestSnapshots)} : null,
                AssetId = CheckFieldExists(typeof(TypesMapper), entity, "assetId") ? new NullableString { Data = GetStringProperty(typeof(TypesMapper), entity.assetId, "assetId") } : null
            };
            var vmwareGuest = result;
            // VmwareGuestKey is never read from the entity; it is always derived from the guest id
            // with the entity name "VmwareGuest" and the install key, and no cloud id is passed.
            vmwareGuest.VmwareGuestKey = new NullableString { Data = KeyMapper.BuildKey(vmwareGuest.VmwareGuestId.Data, "VmwareGuest", installKey, null, null) };
            // AssetKey is set only when assetId was present, so a guest without an asset keeps a
            // null AssetKey rather than a key built from an empty id.
            if (vmwareGuest.AssetId != null)
            {
                // assetCloudId is optional; when the entity lacks it, null is passed as cloudId,
                // and the asset key is then built from the asset id, the "Asset" name and the
                // install key alone.
                dynamic leadingClouds = (CheckFieldExists(typeof(TypesMapper), entity, "assetCloudId")) ? entity.assetCloudId : null;
                vmwareGuest.AssetKey = new NullableString { Data = KeyMapper.BuildKey(vmwareGuest.AssetId.Data, "Asset", installKey, cloudId: leadingClouds)  };
            }
            // When an override id exists, the key derived from it replaces any
            // datastoreClusterDrsVmOverrideKey copied from the entity, so the two cannot disagree.
            // When the id is absent, a copied key stays as it was.
            if (vmwareGuest.DatastoreClusterDrsVmOverrideId != null)
            {
                vmwareGuest.DatastoreClusterDrsVmOverrideKey = new NullableString { Data = KeyMapper.BuildKey(vmwareGuest.DatastoreClusterDrsVmOverrideId.Data, "VmwareDatastoreClusterOverride", installKey, null, null) };
            }

            // The returned message holds wrappers only for the fields the entity had, plus the
            // derived keys. Callers should check each wrapper for null before reading its Data.
            return vmwareGuest;
        }
    }
}
