/*
 * Builds a gRPC Keyboard message from a dynamic entity, one optional field at a time. Each field
 * gets its wrapper only when CheckFieldExists reports the key on the entity, and is otherwise left
 * null. Strings go through GetStringProperty, numbers and booleans through GetDefaultProperty, and
 * lastChanged through GetDateTimeProperty.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// With a dynamic entity, reads such as entity.layout are bound at runtime, and the conditional
    /// operator evaluates only the branch it picks, so a member is read only after its check has
    /// passed.
    /// </summary>
    private static Ralvorix.Asset.GRPC.Keyboard DynamicToKeyboard(dynamic entity)
    {
        // For example, an entity holding only description yields a Keyboard whose Description is
        // set and whose other six fields stay null.
        return new Ralvorix.Asset.GRPC.Keyboard
        {

            KeyboardId = TypesMapper.CheckFieldExists(entity, "keyboardId") ?
            new Ralvorix.Stream.GRPC.NullableString
            {

                Data = TypesMapper.GetStringProperty(entity.keyboardId, "keyboardId")
            } : null,
            ConfigManagerErrorCode = TypesMapper.CheckFieldExists(entity, "configManagerErrorCode") ?
            new Ralvorix.Asset.GRPC.NullableFloat
            {

                Data = TypesMapper.GetDefaultProperty(entity.configManagerErrorCode, "configManagerErrorCode")
            } : null,
            ConfigManagerUserConfig = TypesMapper.CheckFieldExists(entity, "configManagerUserConfig") ?
            new Ralvorix.Asset.GRPC.NullableBool
            {

                Data = TypesMapper.GetDefaultProperty(entity.configManagerUserConfig, "configManagerUserConfig")
            } : null,
            Description = TypesMapper.CheckFieldExists(entity, "description") ?
            new Ralvorix.Stream.GRPC.NullableString
            {

                Data = TypesMapper.GetStringProperty(entity.description, "description")
            } : null,
            Layout = TypesMapper.CheckFieldExists(entity, "layout") ?
            new Ralvorix.Stream.GRPC.NullableString
            {

                Data = TypesMapper.GetStringProperty(entity.layout, "layout")
            } : null,
            NumberOfFunctionKeys = TypesMapper.CheckFieldExists(entity, "numberOfFunctionKeys") ?
            new Ralvorix.Asset.GRPC.NullableFloat
            {

                Data = TypesMapper.GetDefaultProperty(entity.numberOfFunctionKeys, "numberOfFunctionKeys")
            } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ?
            new Ralvorix.Stream.GRPC.NullableString
            {

                Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
            } : null,

        };
    }
}
