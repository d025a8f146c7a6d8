/*
 * Converts dynamically typed entities into gRPC messages for a VMware datastore cluster override
 * and a list of ESXi clusters. The override builder checks each field's presence before reading
 * it, so absent fields stay null instead of getting a default. The list builder treats its input
 * as a sequence and hands each element to the per-cluster mapper, passing the same install key to
 * every element.
 */
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.Scanning;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using VmwareDatastoreClusterOverride = Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverride;
using VmwareEsxiClusterList = Ralvorix.Asset.GRPC.VmwareEsxiClusterList;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static VmwareDatastoreClusterOverride DynamicToVmwareDatastoreClusterOverride(dynamic entity)
    {
        // Each property is wrapped in a nullable message only when CheckFieldExists finds the
        // field on the entity, so a missing field stays null rather than becoming false or an
        // empty string.
        return new VmwareDatastoreClusterOverride
        {
            Enabled = TypesMapper.CheckFieldExists(entity, "enabled")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled") }
                : null,
            BehavIour = TypesMapper.CheckFieldExists(entity, "behavIour")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.behavIour, "behavIour") }
                : null,
            IntraVmAffinity = TypesMapper.CheckFieldExists(entity, "intraVmAffinity")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.intraVmAffinity, "intraVmAffinity") }
                : null,
            IntraVmAntiAffinity = TypesMapper.CheckFieldExists(entity, "intraVmAntiAffinity")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.intraVmAntiAffinity, "intraVmAntiAffinity") }
                : null
        };
    }

    private static VmwareEsxiClusterList DynamicToVmwareEsxiClusterList(dynamic entities, string installKey)
    {
        VmwareEsxiClusterList vmwareEsxiClusterList = new();

        // The cast throws at runtime if entities is not enumerable; an empty sequence yields an
        // empty list, and mapped clusters are appended in input order.
        vmwareEsxiClusterList.Items.Add(((IEnumerable<object>)entities).Select(e =>
            DynamicToVmwareEsxiCluster(e, installKey)));

        return vmwareEsxiClusterList;
    }
}
