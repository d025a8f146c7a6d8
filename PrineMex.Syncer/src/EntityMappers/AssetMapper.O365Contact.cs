/*
 * Builds an O365Contact message from a dynamic entity, then adds key fields through
 * KeyMapper.BuildKey, scoped by the install key. The contact key is built from the contact id on
 * every call, and the organization key only when an organization id was found.
 */
using System.Runtime.CompilerServices;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static O365Contact DynamicToO365Contact(dynamic entity, string installKey)
    {
        // A field missing from the entity leaves its property null. A field that is present gets a
        // NullableString wrapper holding whatever GetStringProperty returns.
        var contact = new O365Contact
        {
                O365ContactId = TypesMapper.CheckFieldExists(entity, "o365ContactId")
                                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "o365ContactId") }
                                    : null,
                O365OrganizationId = TypesMapper.CheckFieldExists(entity, "o365OrganizationId")
                                         ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "o365OrganizationId") }
                                         : null,
                DisplayName = TypesMapper.CheckFieldExists(entity, "displayName")
                                  ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "displayName") }
                                  : null,
                Mail = TypesMapper.CheckFieldExists(entity, "mail")
                           ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "mail") }
                           : null
            };

        contact.O365ContactKey = new NullableString {Data = KeyMapper.BuildKey(contact.O365ContactId.Data,"O365Contact", installKey)};
        // The organization key is set only when the organization id existed on the entity;
        // otherwise O365OrganizationKey stays unset.
        if (contact.O365OrganizationId != null)
        {
            contact.O365OrganizationKey = new NullableString { Data = KeyMapper.BuildKey(contact.O365OrganizationId.Data, "O365Organization", installKey) };
        }
        return contact;
    }
}
