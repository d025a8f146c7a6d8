/*
 * Wraps a dynamic entity sequence into the deprecated VMware guest network or snapshot list
 * message, converting each element with its single-item mapper.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Syncer.EntityMappers
{
	public static partial class AssetMapper
	{
		private static VmwareGuestNetworkList DynamicToDeprecatedVmwareGuestNetworkList(dynamic entities)
		{
			var list = new VmwareGuestNetworkList();
			// Extension methods can't bind on a dynamic receiver, so the code casts the input and
			// calls Select statically.
			list.Items.Add(Enumerable.Select((IEnumerable<object>)entities, (object e) => DynamicToDeprecatedVmwareGuestNetwork(e)));
			return list;
		}

		private static VmwareGuestSnapshotList DynamicToDeprecatedVmwareGuestSnapshotList(dynamic entities)
		{
			var list = new VmwareGuestSnapshotList();
			// Same pattern as the network list; an empty input sequence yields an empty list.
			list.Items.Add(Enumerable.Select((IEnumerable<object>)entities, (object e) => DynamicToDeprecatedVmwareGuestSnapshot(e)));
			return list;
		}
	}
}
