/*
 * Converts dynamically typed records into gRPC asset messages for datastore cluster settings. The
 * list converters treat their input as a sequence, map each element through a per-item converter,
 * and append the results to the message's repeated Items field in input order. The configuration
 * converter fills name, type and enabled independently. A field missing from the record leaves the
 * matching nullable wrapper unset, while a present field is read through TypesMapper and wrapped
 * in a Data holder, so a missing field stays distinct from one holding a default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Ralvorix.Model.Asset;
using PrineMex.Syncer.EntityMappers;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The input must be a non-null sequence, because a null or non-enumerable value throws at
        /// the cast or in Select instead of giving an empty list. An empty sequence yields a list
        /// with no items.
        /// </summary>
        private static Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfigurationList DynamicToVmwareDatastoreClusterConfigurationList(dynamic datastoreClusterConfigurations)
        {
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfigurationList idl = new Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfigurationList();
            idl.Items.Add(((IEnumerable<dynamic>) datastoreClusterConfigurations).Select<dynamic, Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration>(e => DynamicToVmwareDatastoreClusterConfiguration(e)));
            return idl;
        }

        private static Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration DynamicToVmwareDatastoreClusterConfiguration(dynamic entity)
        {
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration datastoreClusterConfiguration = new Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration();
            // idl1, idl2 and idl3 all point to the same new message, so each block below sets one
            // field of the object that is returned.
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration idl1 = datastoreClusterConfiguration;
            Ralvorix.Stream.GRPC.NullableString nullableString;
            if (!TypesMapper.CheckFieldExists(entity, "name"))
            {
                // Leaving the wrapper null keeps name unset in the message, so a missing name is
                // not confused with an empty string.
                nullableString = null;
            }
            else
            {
                Ralvorix.Stream.GRPC.NullableString nullableString1 = new Ralvorix.Stream.GRPC.NullableString();
                nullableString1.Data = TypesMapper.GetStringProperty(entity.name, "name");
                nullableString = nullableString1;
            }
            idl1.Name = nullableString;
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration idl2 = datastoreClusterConfiguration;
            Ralvorix.Asset.GRPC.NullableInt64 nullableInt64;
            if (!TypesMapper.CheckFieldExists(entity, "type"))
            {
                nullableInt64 = null;
            }
            else
            {
                Ralvorix.Asset.GRPC.NullableInt64 nullableInt65 = new Ralvorix.Asset.GRPC.NullableInt64();
                // The dynamic result is converted to the wrapper's Data type at run time, so a
                // value that cannot convert throws here.
                nullableInt65.Data = TypesMapper.GetDefaultProperty(entity.type, "type");
                nullableInt64 = nullableInt65;
            }
            idl2.Type = nullableInt64;
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration idl3 = datastoreClusterConfiguration;
            Ralvorix.Asset.GRPC.NullableBool nullableBool;
            if (!TypesMapper.CheckFieldExists(entity, "enabled"))
            {
                nullableBool = null;
            }
            else
            {
                Ralvorix.Asset.GRPC.NullableBool nullableBool1 = new Ralvorix.Asset.GRPC.NullableBool();
                nullableBool1.Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled");
                nullableBool = nullableBool1;
            }
            idl3.Enabled = nullableBool;
            // For example, a record with only a name field returns a message with Name set and
            // with Type and Enabled left null.
            return datastoreClusterConfiguration;
        }

        /// <summary>
        /// This uses the same cast-and-map pattern as the configuration list, with the same
        /// non-null sequence requirement.
        /// </summary>
        private static Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverrideList DynamicToVmwareDatastoreClusterOverrideList(dynamic datastoreClusterOverrides)
        {
            Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverrideList idl = new Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverrideList();
            idl.Items.Add(((IEnumerable<dynamic>) datastoreClusterOverrides).Select<dynamic, Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverride>(e => DynamicToVmwareDatastoreClusterOverride(e)));
            return idl;
        }
    }
}
