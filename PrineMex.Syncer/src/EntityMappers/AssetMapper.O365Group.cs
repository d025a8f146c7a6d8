/*
 * Turns a dynamic source entity into an O365Group message, then attaches keys derived from its
 * ids. Each property is copied only when its field exists on the entity, so absent fields leave
 * the property null instead of a wrapper.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using System;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is not read from the entity. It feeds only the key building at the end.
    /// </summary>
    private static O365Group DynamicToO365Group(dynamic entity, string installKey)
    {
        // Every field follows one pattern: CheckFieldExists gates the read, and the getter also
        // receives the field name. The two boolean flags go through GetDefaultProperty instead of
        // GetStringProperty.
        var group = new O365Group()
        {
            O365GroupId = CheckFieldExists(entity, "O365GroupId") ? new NullableString() { Data = GetStringProperty(entity.O365GroupId, "O365GroupId") } : null,
            ObjectId = CheckFieldExists(entity, "objectId") ? new NullableString() { Data = GetStringProperty(entity.objectId, "objectId") } : null,
            O365OrganizationId = CheckFieldExists(entity, "o365OrganizationId") ? new NullableString() { Data = GetStringProperty(entity.o365OrganizationId, "o365OrganizationId") } : null,
            Type = CheckFieldExists(entity, "type") ? new NullableString() { Data = GetStringProperty(entity.type, "type") } : null,
            DisplayName = CheckFieldExists(entity, "displayName") ? new NullableString() { Data = GetStringProperty(entity.displayName, "displayName") } : null,
            Description = CheckFieldExists(entity, "description") ? new NullableString() { Data = GetStringProperty(entity.description, "description") } : null,
            MailEnabled = CheckFieldExists(entity, "mailEnabled") ? new NullableBool() { Data = GetDefaultProperty(entity.mailEnabled, "mailEnabled") } : null,
            SecurityEnabled = CheckFieldExists(entity, "securityEnabled") ? new NullableBool() { Data = GetDefaultProperty(entity.securityEnabled, "securityEnabled") } : null,
            Mail = CheckFieldExists(entity, "mail") ? new NullableString() { Data = GetStringProperty(entity.mail, "mail") } : null,
            MailNickName = CheckFieldExists(entity, "mailNickName") ? new NullableString() { Data = GetStringProperty(entity.mailNickName, "mailNickName") } : null,
            ProxyAddresses = CheckFieldExists(entity, "proxyAddresses") ? new NullableString() { Data = GetStringProperty(entity.proxyAddresses, "proxyAddresses") } : null,
        };
        // Keys are set after the initializer because they read the ids already wrapped there. The
        // group id wrapper is used without a null check, so the entity must carry O365GroupId.
        group.O365GroupKey = new NullableString { Data = KeyMapper.BuildKey(group.O365GroupId.Data, "O365Group", installKey) };
        // The organization key is optional: without o365OrganizationId, O365OrganizationKey stays
        // unset.
        if (group.O365OrganizationId != null)
            group.O365OrganizationKey = new NullableString { Data = KeyMapper.BuildKey(group.O365OrganizationId.Data, "O365Organization", installKey) };
        return group;
    }
}
