/*
 * Builds a CitrixPoolConfiguration message from a dynamic entity, wrapping each of its three
 * fields only when the entity carries it, so an absent field stays null instead of taking a
 * default.
 */
#pragma warning disable CS8618
using Google.Protobuf.Collections;
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.User;
using PrineMex.Logging;
using PrineMex.Syncer.Extensions;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using SqlKata;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The entity is dynamic, so members such as entity.key bind at run time, and a helper result
    /// that the string or bool cast cannot convert throws at run time.
    /// </summary>
    private static CitrixPoolConfiguration DynamicToCitrixPoolConfiguration(dynamic entity)
    {
        // Presence is checked before each read; an entity holding only value yields null Key and
        // IsCustomField.
        return new CitrixPoolConfiguration
        {
            Key =  CheckFieldExists(entity, "key")
                ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = (string) GetStringProperty(entity.key, "key")
                }
                : null
            ,
            Value = CheckFieldExists(entity, "value")
                ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = (string) GetStringProperty(entity.value, "value")
                }
                : null
            ,
            IsCustomField = CheckFieldExists(entity, "isCustomField")
                ? new Ralvorix.Asset.GRPC.NullableBool
                {
                    Data = (bool) GetDefaultProperty(entity.isCustomField, "isCustomField")
                }
                : null
            ,
        };
    }
}
