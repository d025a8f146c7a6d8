/*
 * Turns loosely typed collections of Mac hardware records into protobuf list messages, one
 * converter per list type. Each method casts its dynamic input to a sequence of objects, runs
 * every element through the matching single-item converter, and appends the results in input order
 * to the new message's Items. The methods share no state and need no call order.
 */
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
		#region Ralvorix.Asset.GRPC.MacDiscBurningList

		private static Ralvorix.Asset.GRPC.MacDiscBurningList DynamicToMacDiscBurningList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacDiscBurningList temp = new Ralvorix.Asset.GRPC.MacDiscBurningList();
			// The cast fails at runtime unless the input is a sequence of reference-type elements,
			// so a list of value types is rejected. A null input makes Select throw. Items.Add
			// consumes the whole lazy Select at this point, so each element is converted here, and
			// an empty input yields an empty list.
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacDiscBurning(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacDisplayList

		private static Ralvorix.Asset.GRPC.MacDisplayList DynamicToMacDisplayList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacDisplayList temp = new Ralvorix.Asset.GRPC.MacDisplayList();
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacDisplay(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacFirewireList

		private static Ralvorix.Asset.GRPC.MacFirewireList DynamicToMacFirewireList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacFirewireList temp = new Ralvorix.Asset.GRPC.MacFirewireList();
			// Same pattern as the disc burning list: the output keeps the input order, and there
			// is one Firewire item per input element.
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacFirewire(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacHwOverviewList

		private static Ralvorix.Asset.GRPC.MacHwOverviewList DynamicToMacHwOverviewList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacHwOverviewList temp = new Ralvorix.Asset.GRPC.MacHwOverviewList();
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacHwOverview(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacMemoryList

		private static Ralvorix.Asset.GRPC.MacMemoryList DynamicToMacMemoryList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacMemoryList temp = new Ralvorix.Asset.GRPC.MacMemoryList();
			// With three input records, Items ends up holding three converted memory entries.
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacMemory(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacNetworkList

		private static Ralvorix.Asset.GRPC.MacNetworkList DynamicToMacNetworkList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacNetworkList temp = new Ralvorix.Asset.GRPC.MacNetworkList();
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacNetwork(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacNetworkVolumeList

		private static Ralvorix.Asset.GRPC.MacNetworkVolumeList DynamicToMacNetworkVolumeList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacNetworkVolumeList temp = new Ralvorix.Asset.GRPC.MacNetworkVolumeList();
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacNetworkVolume(e)));
			return temp;
		}

		#endregion

		#region Ralvorix.Asset.GRPC.MacPartitionList

		private static Ralvorix.Asset.GRPC.MacPartitionList DynamicToMacPartitionList(dynamic entities) {
			Ralvorix.Asset.GRPC.MacPartitionList temp = new Ralvorix.Asset.GRPC.MacPartitionList();
			// The output is built only once the converter has run for every input element.
			temp.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToMacPartition(e)));
			return temp;
		}

		#endregion
    }
}
