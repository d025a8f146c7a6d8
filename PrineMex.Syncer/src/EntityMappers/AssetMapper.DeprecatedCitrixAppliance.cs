/*
 * Builds a CitrixAppliance message from a dynamic entity by copying three string fields, each
 * wrapped in a NullableString.
 */
using System.Dynamic;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static CitrixAppliance DynamicToDeprecatedCitrixAppliance(dynamic entity)
    {
        // A field is read only when TypesMapper.CheckFieldExists returns true for its name;
        // otherwise the property is left null instead of holding a NullableString.
        var model = new CitrixAppliance()
        {
            CitrixApplianceId = TypesMapper.CheckFieldExists(entity, "citrixApplianceId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixApplianceId, "citrixApplianceId") } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
        };

        return model;
    }
}
