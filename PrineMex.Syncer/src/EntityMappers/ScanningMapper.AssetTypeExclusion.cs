/*
 * Builds an AssetTypeExclusion message from a dynamic record, copying the ids directly and
 * wrapping the reason id, comment and cloud id in nullable wrappers only when
 * TypesMapper.CheckFieldExists reports that field on the record.
 */
using System.Data.Common;
using System.Dynamic;
using Google.Protobuf;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.ScanningAPI.GRPC;
using Microsoft.Data.SqlClient;
using Nullable = Ralvorix.Stream.GRPC.NullableInt32;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
namespace PrineMex.Syncer.EntityMappers
{
	internal static partial class ScanningMapper
	{
		/// <summary>
		/// The ids are read straight off the dynamic object, so they are bound at run time and must
		/// be present.
		/// </summary>
		private static AssetTypeExclusion DynamicToAssetTypeExclusion(dynamic entity)
		{
			// An optional field that is not reported stays null, so its wrapper is left unset
			// rather than holding a default value.
			return new AssetTypeExclusion
			{
				AssetTypeExclusionId = entity.assetTypeExclusionId,
				AssetExclusionReasonId = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "assetExclusionReasonId") ? new Nullable
				{
					Data = TypesMapper.GetDefaultProperty<int>(typeof(TypesMapper), entity.assetExclusionReasonId, "assetExclusionReasonId")
				} : null),
				AssetTypeId = entity.assetTypeId,
				AsServerId = entity.asServerId,
				Comment = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "comment") ? new NullableString
				{
					Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.comment, "comment")
				} : null),
				CloudId = (TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "cloudId") ? new NullableString
				{
					Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.cloudId, "cloudId")
				} : null)
			};
		}
	}
}
