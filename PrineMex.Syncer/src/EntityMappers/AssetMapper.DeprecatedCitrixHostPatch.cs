/*
 * Builds a gRPC CitrixHostPatch message from a dynamic entity by copying six fields, all carried
 * as NullableString. A field is set only when TypesMapper.CheckFieldExists finds it on the entity;
 * otherwise that message field stays null.
 */
namespace PrineMex.Syncer.EntityMappers;

using System;
using Asset = Ralvorix.Asset.GRPC;
using AssetCommon = Ralvorix.AssetCommon.GRPC;
using AssetModel = Ralvorix.Model.Asset;
using CommonModel = Ralvorix.Model.MasterData;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

/// <summary>
/// The asset mapper.
/// </summary>
public static partial class AssetMapper {
    /// <summary>
    /// Each field's name appears both as the checked string and as the dynamic member read, so the
    /// two must match when one is renamed. For example, an entity with only "name" gives a message
    /// whose Name holds that string and whose other five fields are null.
    /// </summary>
    private static Asset.CitrixHostPatch DynamicToDeprecatedCitrixHostPatch(dynamic entity) => new() {
        CitrixHostPatchId = TypesMapper.CheckFieldExists(entity, "citrixHostPatchId")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixHostPatchId, "citrixHostPatchId") }
          : null,
        Name = TypesMapper.CheckFieldExists(entity, "name")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
          : null,
        Description = TypesMapper.CheckFieldExists(entity, "description")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
          : null,
        Size = TypesMapper.CheckFieldExists(entity, "size")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") }
          : null,
        Version = TypesMapper.CheckFieldExists(entity, "version")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") }
          : null,
        Applied = TypesMapper.CheckFieldExists(entity, "applied")
          ? new NullableString { Data = TypesMapper.GetStringProperty(entity.applied, "applied") }
          : null,
    };
}
