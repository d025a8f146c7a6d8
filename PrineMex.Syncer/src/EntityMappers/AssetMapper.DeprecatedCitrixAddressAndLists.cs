/*
 * Turns dynamically typed entity data into the deprecated Citrix gRPC messages used by the asset
 * mapper. One method builds a single virtual interface address and the others build typed lists.
 * Each list builder casts its dynamic input to a sequence, runs every element through the matching
 * per-item converter, and wraps the results in the list message. The guest virtual interface list
 * also hands its install key to every item.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Sync.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each of the three fields is set only when TypesMapper reports that key on the entity;
        /// otherwise it stays null, so a missing key and a present value can be told apart. For
        /// example, an entity holding only "ip" yields an address whose Ip is set while
        /// CitrixVirtualInterfaceAddressId and IpVersion remain null.
        /// </summary>
        private static CitrixVirtualInterfaceAddress DynamicToDeprecatedCitrixVirtualInterfaceAddress(dynamic entity)
        {
            CitrixVirtualInterfaceAddress ret = new();
            ret.CitrixVirtualInterfaceAddressId = (TypesMapper.CheckFieldExists(entity, "citrixVirtualInterfaceAddressId")) ?  new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.citrixVirtualInterfaceAddressId, "citrixVirtualInterfaceAddressId") } : null;
            ret.IpVersion = (TypesMapper.CheckFieldExists(entity, "ipVersion")) ?  new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.ipVersion, "ipVersion") } : null;
            ret.Ip = (TypesMapper.CheckFieldExists(entity, "ip")) ?  new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.ip, "ip") } : null;
            return ret;
        }

        private static CitrixGuestExtraInfoList DynamicToDeprecatedCitrixGuestExtraInfoList(dynamic entities)
        {
            CitrixGuestExtraInfoList ret = new();
            // The cast to IEnumerable<object> is needed because LINQ extension methods cannot
            // bind on a dynamic receiver. A null input throws here, and an empty sequence yields
            // an empty list. Items keep the order of the source sequence.
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixGuestExtraInfo(e)));
            return ret;
        }

        private static CitrixGuestVirtualInterfaceList DynamicToDeprecatedCitrixGuestVirtualInterfaceList(dynamic entities, string installKey)
        {
            CitrixGuestVirtualInterfaceList ret = new();
            // The same installKey is passed unchanged to every element's conversion, so all
            // interfaces in one list share it.
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixGuestVirtualInterface(e, installKey)));
            return ret;
        }

        private static CitrixVirtualBlockDeviceList DynamicToDeprecatedCitrixVirtualBlockDeviceList(dynamic entities)
        {
            CitrixVirtualBlockDeviceList ret = new();
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixVirtualBlockDevice(e)));
            return ret;
        }

        private static CitrixHostCrashDumpList DynamicToDeprecatedCitrixHostCrashDumpList(dynamic entities)
        {
            CitrixHostCrashDumpList ret = new();
            // Items.Add enumerates the Select at once, so a failing item conversion throws out of
            // this method and no list is returned.
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixHostCrashDump(e)));
            return ret;
        }

        private static CitrixHostExtraInfoList DynamicToDeprecatedCitrixHostExtraInfoList(dynamic entities)
        {
            CitrixHostExtraInfoList ret = new();
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixHostExtraInfo(e)));
            return ret;
        }

        private static CitrixHostPatchList DynamicToDeprecatedCitrixHostPatchList(dynamic entities)
        {
            CitrixHostPatchList ret = new();
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixHostPatch(e)));
            return ret;
        }

        private static CitrixHostPhysicalCpuList DynamicToDeprecatedCitrixHostPhysicalCpuList(dynamic entities)
        {
            CitrixHostPhysicalCpuList ret = new();
            // Same pattern as the other lists: the result holds one converted entry per source
            // element, in source order.
            ret.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixHostPhysicalCpu(e)));
            return ret;
        }
    }
}
