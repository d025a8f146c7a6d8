/*
 * Converts a dynamically typed record into a DalteLorAsset gRPC message. Each field is copied into
 * a NullableString only when the record carries it. The created and lastChanged timestamps go
 * through TypesMapper's date-time reader, and the other fields through its string reader. After
 * the copy, the state and group keys are rebuilt from their ids and installKey through KeyMapper,
 * so the copy step must run first.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Repositories.DTOs;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Private helper of the partial AssetMapper. installKey is used only to scope the two derived
    /// keys, not any copied field.
    /// </summary>
    private static DalteLorAsset DynamicToDalteLorAsset(dynamic entity, string installKey)
    {
        // Each ternary reads the dynamic member only when CheckFieldExists returns true, so an
        // absent field leaves the property null rather than an empty wrapper. A present field's
        // helper result is cast to string at runtime, and that cast fails if the helper returns
        // another type.
        var dalteLorAssetDto = new DalteLorAsset
        {
            DalteLorAssetId = TypesMapper.CheckFieldExists(entity, "dalteLorAssetId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.dalteLorAssetId, "dalteLorAssetId") } : null,
            DalteLorAssetStateId = TypesMapper.CheckFieldExists(entity, "dalteLorAssetStateId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.dalteLorAssetStateId, "dalteLorAssetStateId") } : null,
            ComputerUnique = TypesMapper.CheckFieldExists(entity, "computerUnique") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.computerUnique, "computerUnique") } : null,
            Created = TypesMapper.CheckFieldExists(entity, "created") ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.created, "created") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
            Deleteddate = TypesMapper.CheckFieldExists(entity, "deleteddate") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.deleteddate, "deleteddate") } : null,
            DalteLorGroupId = TypesMapper.CheckFieldExists(entity, "dalteLorGroupId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.dalteLorGroupId, "dalteLorGroupId") } : null,
            DalteLorAssetStateKey = TypesMapper.CheckFieldExists(entity, "dalteLorAssetStateKey") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.dalteLorAssetStateKey, "dalteLorAssetStateKey") } : null,
            DalteLorGroupKey = TypesMapper.CheckFieldExists(entity, "dalteLorGroupKey") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.dalteLorGroupKey, "dalteLorGroupKey") } : null,
        };

        var dto = dalteLorAssetDto;
        
        if (dto.DalteLorAssetStateId != null)
        {
            // Overwrites any dalteLorAssetStateKey copied from the record, so a stored key is
            // replaced whenever a state id is present; the key is scoped by installKey so ids from
            // different installations do not collide.
            dto.DalteLorAssetStateKey = new NullableString { Data = KeyMapper.BuildKey(dto.DalteLorAssetStateId.Data, nameof(DalteLorAssetState), installKey) };
        }            
        // Same rule for the group: a record without dalteLorGroupId keeps whatever dalteLorGroupKey
        // it carried, or null if that field was absent too.
        if (dto.DalteLorGroupId != null)
        {
            dto.DalteLorGroupKey = new NullableString { Data = KeyMapper.BuildKey(dto.DalteLorGroupId.Data, nameof(DalteLorGroup), installKey) };
        }

        // Returns the object built above, with any derived keys already replacing the copied ones.
        return dto;
    }
}
