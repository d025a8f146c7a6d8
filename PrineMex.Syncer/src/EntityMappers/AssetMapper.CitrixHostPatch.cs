/*
 * Converts a loosely typed entity into a gRPC CitrixHostPatch message by copying five optional
 * text fields, each wrapped in a NullableString so that an absent field stays distinguishable from
 * a present one.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.User;
using Ralvorix.Sync.GRPC;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json.Linq;
using SqlKata.Compilers;
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.IdentityModel.Tokens.Jwt;
using System.Linq.Expressions;
using System.Net.Http;
using System.Numerics;
using System.Runtime;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using CitrixHostPatch = Ralvorix.Asset.GRPC.CitrixHostPatch;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Task = System.Threading.Tasks.Task;
using User = Ralvorix.Asset.GRPC.User;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Expects an object that TypesMapper can probe by field name; its name, description, size,
        /// version and applied members are read only after CheckFieldExists confirms they exist.
        /// </summary>
        private static CitrixHostPatch DynamicToCitrixHostPatch(dynamic entity)
        {
            // Each field follows the same rule: a missing field leaves the property null, and a
            // present field is converted by GetStringProperty and wrapped. For example, an entity
            // carrying only name and version yields Name and Version set and the other three null.
            return new CitrixHostPatch
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                Applied = TypesMapper.CheckFieldExists(entity, "applied") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.applied, "applied") } : null,
            };
        }
    }
}
