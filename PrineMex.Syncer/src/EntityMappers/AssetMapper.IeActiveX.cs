/*
 * Builds an IeActiveX message from a dynamic entity by copying six optional string fields,
 * wrapping each in a NullableString only when its key is reported present.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static IeActiveX DynamicToIeActiveX(dynamic entity)
        {
            IeActiveX ieActiveX = new();

            // Each field uses the same pattern: the dynamic member access runs only after
            // CheckFieldExists passes, and a missing key leaves the field null instead of wrapping
            // a value.
            ieActiveX.IeActiveXId = TypesMapper.CheckFieldExists(entity, "ieActiveXId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ieActiveXId, "ieActiveXId") } : null;

            ieActiveX.ControlId = TypesMapper.CheckFieldExists(entity, "controlId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.controlId, "controlId") } : null;

            ieActiveX.CodeBase = TypesMapper.CheckFieldExists(entity, "codeBase") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.codeBase, "codeBase") } : null;

            ieActiveX.InfFile = TypesMapper.CheckFieldExists(entity, "infFile") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.infFile, "infFile") } : null;

            ieActiveX.OsdFile = TypesMapper.CheckFieldExists(entity, "osdFile") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.osdFile, "osdFile") } : null;

            // LastChanged is copied as a string, with no date parsing here.
            ieActiveX.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null;

            return ieActiveX;
        }
    }
}
