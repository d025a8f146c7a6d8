/*
 * Converts a dynamic entity into a gRPC TonerInformation message, one field at a time. Each field
 * is filled only when TypesMapper reports it present on the entity; otherwise it is left null, so
 * an absent field stays distinct from a zero or empty value.
 */
using Google.Protobuf.Collections;
using Ralvorix.Model.Asset;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using TonerInformation = Ralvorix.Asset.GRPC.TonerInformation;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
	private static TonerInformation DynamicToTonerInformation(dynamic entity)
	{
		TonerInformation tonerInformation = new TonerInformation();
		// Because entity is dynamic, these TypesMapper calls bind at runtime, so a result whose
		// type does not fit Data throws then, not at compile time.
		tonerInformation.TonerInformationId = TypesMapper.CheckFieldExists(entity, "tonerInformationId")
			? new NullableString { Data = TypesMapper.GetStringProperty(entity.tonerInformationId, "tonerInformationId") }
			: null;
		// Numeric fields such as tonerNr are read with GetDefaultProperty and wrapped in
		// NullableFloat.
		tonerInformation.TonerNr = TypesMapper.CheckFieldExists(entity, "tonerNr")
			? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.tonerNr, "tonerNr") }
			: null;
		tonerInformation.TonerName = TypesMapper.CheckFieldExists(entity, "tonerName")
			? new NullableString { Data = TypesMapper.GetStringProperty(entity.tonerName, "tonerName") }
			: null;
		tonerInformation.TonerColorName = TypesMapper.CheckFieldExists(entity, "tonerColorName")
			? new NullableString { Data = TypesMapper.GetStringProperty(entity.tonerColorName, "tonerColorName") }
			: null;
		tonerInformation.TonerColorNr = TypesMapper.CheckFieldExists(entity, "tonerColorNr")
			? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.tonerColorNr, "tonerColorNr") }
			: null;
		tonerInformation.TonerMaximum = TypesMapper.CheckFieldExists(entity, "tonerMaximum")
			? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.tonerMaximum, "tonerMaximum") }
			: null;
		tonerInformation.TonerRemaining = TypesMapper.CheckFieldExists(entity, "tonerRemaining")
			? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.tonerRemaining, "tonerRemaining") }
			: null;
		// The value from GetDateTimeProperty is stored in a NullableString.
		tonerInformation.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
			? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
			: null;
		// A message with every field null results when the entity has none of the eight fields.
		return tonerInformation;
	}
}
