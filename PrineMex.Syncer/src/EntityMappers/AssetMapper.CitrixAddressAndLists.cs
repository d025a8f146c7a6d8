/*
 * Turns loosely typed dynamic data into Ralvorix gRPC messages for Citrix entities. One method
 * builds a single interface address, copying each field only when the source has it. Each of the
 * other methods casts its input to IEnumerable<object>, maps every element through the matching
 * single-item mapper, and appends the results to the message's repeated Items field in source
 * order. Only the storage list passes an extra value, the install key, on to each element.
 */
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// A key missing from the entity leaves its field null, so a receiver can tell an absent
        /// value from zero or an empty string.
        /// </summary>
        static Ralvorix.Asset.GRPC.CitrixVirtualInterfaceAddress DynamicToCitrixVirtualInterfaceAddress(dynamic entity)
        {
            // Each field checks for its key before reading it through TypesMapper, so the property
            // getters never see an absent key.
            return new Ralvorix.Asset.GRPC.CitrixVirtualInterfaceAddress
            {
                IpVersion = TypesMapper.CheckFieldExists(entity, "ipVersion") ? new Ralvorix.Asset.GRPC.NullableInt64()
                    {
                        Data = (long)TypesMapper.GetDefaultProperty(entity.ipVersion, "ipVersion")
                    } : null,
                Ip = TypesMapper.CheckFieldExists(entity, "ip") ? new Ralvorix.Stream.GRPC.NullableString()
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ip, "ip")
                    } : null,
            };
        }
        /// <summary>
        /// All list mappers share these edge cases: an empty input gives a message with no items. A
        /// null input passes through the cast, and Select then throws ArgumentNullException.
        /// </summary>
        static Ralvorix.Asset.GRPC.CitrixGuestExtraInfoList DynamicToCitrixGuestExtraInfoList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixGuestExtraInfoList();
            // The cast needs a sequence of reference-typed elements, because covariance does not
            // apply to value types: a List<int> would fail here. Select is lazy, but Items.Add
            // enumerates it at once, so any per-element mapper exception comes out of this call.
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixGuestExtraInfo(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixVirtualBlockDeviceList DynamicToCitrixVirtualBlockDeviceList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixVirtualBlockDeviceList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixVirtualBlockDevice(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixHostCrashDumpList DynamicToCitrixHostCrashDumpList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixHostCrashDumpList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixHostCrashDump(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixHostExtraInfoList DynamicToCitrixHostExtraInfoList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixHostExtraInfoList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixHostExtraInfo(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixHostPatchList DynamicToCitrixHostPatchList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixHostPatchList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixHostPatch(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixHostPhysicalCpuList DynamicToCitrixHostPhysicalCpuList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixHostPhysicalCpuList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixHostPhysicalCpu(e)));
            return result;
        }
        /// <summary>
        /// Select neither filters nor merges, so the result always has as many items as the input.
        /// </summary>
        static Ralvorix.Asset.GRPC.CitrixPciList DynamicToCitrixPciList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixPciList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixPci(e)));
            return result;
        }

        static Ralvorix.Asset.GRPC.CitrixStorageList DynamicToCitrixStorageList(dynamic entities, string installKey)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixStorageList();
            // The lambda captures installKey and hands it unchanged to every element's mapper, so
            // all storages in one list get the same key.
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixStorage(e, installKey)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixApplianceList DynamicToCitrixApplianceList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixApplianceList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixAppliance(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixNetworkList DynamicToCitrixNetworkList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixNetworkList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixNetwork(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixPoolConfigurationList DynamicToCitrixPoolConfigurationList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixPoolConfigurationList();
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixPoolConfiguration(e)));
            return result;
        }
        static Ralvorix.Asset.GRPC.CitrixPoolPatchList DynamicToCitrixPoolPatchList(dynamic entities)
        {
            var result = new Ralvorix.Asset.GRPC.CitrixPoolPatchList();
            // Patches map one-to-one: a source with three pool patches gives an Items count of
            // three.
            result.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixPoolPatch(e)));
            return result;
        }
    }
}
