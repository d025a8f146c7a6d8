/*
 * Converts a loosely typed dynamic source object into a CitrixPoolPatch, copying six fields, each
 * only when the source carries it. The aliases pick NullableString from the stream namespace but
 * NullableBool and NullableInt from the asset namespace.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.MasterData;
using PrineMex.Syncer.Extensions;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;
using System;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableInt = Ralvorix.Asset.GRPC.NullableInt;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// For each field, CheckFieldExists gates the read, so a missing field leaves its property
        /// null rather than wrapping a default. The five text fields go through GetStringProperty,
        /// while applied goes through GetDefaultProperty and is cast to bool.
        /// </summary>
        private static CitrixPoolPatch DynamicToCitrixPoolPatch(dynamic entity)
        {
            var result = new CitrixPoolPatch
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                AfterApplyGuidance = TypesMapper.CheckFieldExists(entity, "afterApplyGuidance") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.afterApplyGuidance, "afterApplyGuidance") } : null,
                Applied = TypesMapper.CheckFieldExists(entity, "applied") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.applied, "applied") } : null,
            };

            // Every field the source lacked is still null in the returned patch.
            return result;
        }
    }
}
