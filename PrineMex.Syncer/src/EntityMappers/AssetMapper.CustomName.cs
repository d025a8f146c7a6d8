/*
 * Builds a Field message from a dynamic custom-name entity, wrapping each present property and
 * leaving absent ones null, then derives its key from the field id and install key.
 */
using System.Linq;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Field DynamicToCustomName(dynamic entity, string installKey)
        {
            Field field = new Field();

            field.FieldId = TypesMapper.CheckFieldExists(entity, "fieldId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.fieldId, "fieldId") } : null;
            field.Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null;
            // Comma-separated values become trimmed options, so "a, b ,c" yields a, b, c; an empty
            // string gives no props.
            field.FieldProps = TypesMapper.CheckFieldExists(entity, "values") && entity.values != string.Empty ? new NullableFieldProps { Data = new FieldProps { Options = { ((string[])TypesMapper.GetStringProperty(entity.values, "values").Split(',')).Select(value => value.Trim()).ToArray() } } } : null;
            field.Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = AssetCustomFieldsMapper.TypeIdToTypeName(entity.type.ToString()) } : null;
            // Needs fieldId on the entity, since the key is built from its data.
            field.FieldKey = new NullableString { Data = KeyMapper.BuildKey(field.FieldId.Data, "Field", installKey) };
            return field;
        }
    }
}
