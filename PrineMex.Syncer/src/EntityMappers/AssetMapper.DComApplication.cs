/*
 * Builds a gRPC DComApplication message from a dynamic entity by copying three string fields,
 * leaving each one null when the entity lacks that field.
 */
using System.Dynamic;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;

// ReSharper disable UseNameOfInsteadOfTypeOf

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
	private static DComApplication DynamicToDComApplication(dynamic entity)
	{
		// nameof on a dynamic member gives the bare member name, matching the literal passed to
		// CheckFieldExists, so each check and read target the same field.
		return new DComApplication()
		{
			DComApplicationId = TypesMapper.CheckFieldExists(entity, "dComApplicationId")
				? new NullableString() {Data = TypesMapper.GetStringProperty(entity, nameof(entity.dComApplicationId))}
				: null,
			Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString()
			{
				Data = TypesMapper.GetStringProperty(entity, nameof(entity.caption))
			} : null,
			LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString()
			{
				Data = TypesMapper.GetStringProperty(entity, nameof(entity.lastChanged))
			} : null
		};
	}
}
