/*
 * Turns a dynamically typed user record into an OnpremUser message for the asset service. Each
 * string field is copied only when the record has it, and the record key combines the record's own
 * user id with the install key. GetStringProperty receives the field name along with the value,
 * alongside TypesMapper's presence check.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using A = Ralvorix.Asset.GRPC;
using PrineMex.Logging;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Ralvorix.Configuration.GRPC;
using Microsoft.IdentityModel.Tokens;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Only onpremUserId is read without a presence check, so a record lacking it fails at runtime
    /// instead of mapping to a null key.
    /// </summary>
    private static OnpremUser DynamicToOnpremUser(dynamic entity, string installKey)
    {
        // An absent field leaves the property null, while a present one always yields a
        // NullableString wrapper, even if its Data is null, so callers can tell missing from
        // empty. The source field "department" fills the Deparment property.
        var model = new OnpremUser
        {
            FullUsername = TypesMapper.CheckFieldExists(entity, "fullUsername")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.fullUsername, "fullUsername") }
                : null,
            Email = TypesMapper.CheckFieldExists(entity, "email")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.email, "email") }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null,
            Username = TypesMapper.CheckFieldExists(entity, "username")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.username, "username") }
                : null,
            Userdomain = TypesMapper.CheckFieldExists(entity, "userdomain")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userdomain, "userdomain") }
                : null,
            Description = TypesMapper.CheckFieldExists(entity, "description")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
                : null,
            Address = TypesMapper.CheckFieldExists(entity, "address")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.address, "address") }
                : null,
            Telephone = TypesMapper.CheckFieldExists(entity, "telephone")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.telephone, "telephone") }
                : null,
            Mobile = TypesMapper.CheckFieldExists(entity, "mobile")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mobile, "mobile") }
                : null,
            Fax = TypesMapper.CheckFieldExists(entity, "fax")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.fax, "fax") }
                : null,
            Company = TypesMapper.CheckFieldExists(entity, "company")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.company, "company") }
                : null,
            Deparment = TypesMapper.CheckFieldExists(entity, "department")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.department, "department") }
                : null
        };
        // For onpremUserId 42 and install key "abc", the key comes from BuildKey("42",
        // "OnpremUser", "abc"), so the same user under another install gets a separate key.
        model.OnpremUserKey = new NullableString { Data = KeyMapper.BuildKey(entity.onpremUserId.ToString(), "OnpremUser", installKey) };
        return model;
    }
}
