/*
 * Converts a loosely typed entity into a CitrixNetworkPhysicalInterface message by copying three
 * identifier fields, then deriving a key for each copied identifier with KeyMapper.BuildKey and
 * the install key. The identifiers are copied first because the key steps read them back from the
 * populated result rather than from the entity.
 */
using System.IO;
using Newtonsoft.Json;
using Ralvorix.Asset.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Sync.GRPC;
using PrineMex.Logging;
using PrineMex.Syncer;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers {
	public static partial class AssetMapper {
		private static Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface DynamicToDeprecatedCitrixNetworkPhysicalInterface(dynamic entity, string installKey) {
			Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface result = new Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface();
			// Each identifier is wrapped in a NullableString only when CheckFieldExists finds it
			// on the entity; a missing field leaves the property null, which the key steps below
			// test for.
			result.CitrixNetworkPhysicalInterfaceId = TypesMapper.CheckFieldExists(entity, "citrixNetworkPhysicalInterfaceId")
				? new Ralvorix.Stream.GRPC.NullableString {
					Data = TypesMapper.GetStringProperty(entity.citrixNetworkPhysicalInterfaceId, "citrixNetworkPhysicalInterfaceId")
				}
				: null;
			result.CitrixPhysicalInterfaceId = TypesMapper.CheckFieldExists(entity, "citrixPhysicalInterfaceId")
				? new Ralvorix.Stream.GRPC.NullableString {
					Data = TypesMapper.GetStringProperty(entity.citrixPhysicalInterfaceId, "citrixPhysicalInterfaceId")
				}
				: null;
			result.CitrixNetworkId = TypesMapper.CheckFieldExists(entity, "citrixNetworkId")
				? new Ralvorix.Stream.GRPC.NullableString {
					Data = TypesMapper.GetStringProperty(entity.citrixNetworkId, "citrixNetworkId")
				}
				: null;
			// These locals all reference the same object as result, so every write through them
			// lands on the returned message.
			Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface citrixNetworkPhysicalInterfaceResult = result;
			Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface citrixNetworkPhysicalInterface = result;
			// The interface's own key is derived from its id, the type name and installKey.
			citrixNetworkPhysicalInterfaceResult.CitrixNetworkPhysicalInterfaceKey = new Ralvorix.Stream.GRPC.NullableString() {
				Data = KeyMapper.BuildKey(citrixNetworkPhysicalInterface.CitrixNetworkPhysicalInterfaceId.Data, "CitrixNetworkPhysicalInterface", installKey)
			};
			Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface citrixNetworkPhysicalInterface2 = result;
			// A referenced key is set only when its id was found on the entity; otherwise
			// CitrixPhysicalInterfaceKey is left unassigned.
			if (citrixNetworkPhysicalInterface2.CitrixPhysicalInterfaceId != null) {
				result.CitrixPhysicalInterfaceKey = new Ralvorix.Stream.GRPC.NullableString() {
					Data = KeyMapper.BuildKey(citrixNetworkPhysicalInterface2.CitrixPhysicalInterfaceId.Data, "CitrixPhysicalInterface", installKey)
				};
			}
			Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface citrixNetworkPhysicalInterface3 = result;
			// Same rule for the network reference: no CitrixNetworkId means no CitrixNetworkKey.
			if (citrixNetworkPhysicalInterface3.CitrixNetworkId != null) {
				result.CitrixNetworkKey = new Ralvorix.Stream.GRPC.NullableString() {
					Data = KeyMapper.BuildKey(citrixNetworkPhysicalInterface3.CitrixNetworkId.Data, "CitrixNetwork", installKey)
				};
			}
			return result;
		}
	}
}
