/*
 * Builds Citrix pool restriction and template messages from dynamic entities, filling each string
 * field only when TypesMapper.CheckFieldExists reports it and leaving it null otherwise.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using DMA = Ralvorix.Model.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

    private static CitrixPoolRestriction DynamicToCitrixPoolRestriction(dynamic entity)
    {
        {
            // Key and Value are checked separately, so an entity with only a key yields a
            // restriction whose Value stays null.
            return new CitrixPoolRestriction()
            {
                Key = TypesMapper.CheckFieldExists(entity, "key") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.key, "key") } : null,
                Value = TypesMapper.CheckFieldExists(entity, "value") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.value, "value") } : null,

            };
        }
    }
    private static CitrixTemplate DynamicToCitrixTemplate(dynamic entity)
    {
        {
            // Only name is read; any other members of the entity are ignored.
            return new CitrixTemplate()
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,

            };
        }
    }
}
