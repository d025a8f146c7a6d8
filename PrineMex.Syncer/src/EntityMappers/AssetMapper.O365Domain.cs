/*
 * Converts a loosely typed entity into an O365Domain gRPC message. Each known property is copied
 * only when the entity has it: strings are wrapped in NullableString and flags in NullableBool, so
 * absent fields stay unset rather than getting a default. Afterwards the domain's own key is built
 * through KeyMapper from the copied id and the install key. The organization key is built the same
 * way when an organization id was copied.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.MasterData;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stream = Ralvorix.Stream;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is used only for building the keys at the end; every field value comes from
        /// entity.
        /// </summary>
        private static O365Domain DynamicToO365Domain(dynamic entity, string installKey)
{
    var message = new O365Domain();

    // Map the ID field first since it's required for the key
if (TypesMapper.CheckFieldExists(entity, "o365DomainId"))
    message.O365DomainId = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.o365DomainId, "o365DomainId")
    };

    // Map all other fields
if (TypesMapper.CheckFieldExists(entity, "domainName"))
    message.DomainName = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.domainName, "domainName")
    };

if (TypesMapper.CheckFieldExists(entity, "o365OrganizationId"))
    message.O365OrganizationId = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.o365OrganizationId, "o365OrganizationId")
    };

if (TypesMapper.CheckFieldExists(entity, "authenticationType"))
    message.AuthenticationType = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.authenticationType, "authenticationType")
    };

// The cast unboxes whatever GetDefaultProperty returns, so a value that is not a boolean throws
// InvalidCastException here. The same holds for the other flag fields below.
if (TypesMapper.CheckFieldExists(entity, "isAdminManaged"))
    message.IsAdminManaged = new Ralvorix.Asset.GRPC.NullableBool
    {
        Data = (bool)TypesMapper.GetDefaultProperty(entity.isAdminManaged, "isAdminManaged")
    };

if (TypesMapper.CheckFieldExists(entity, "isDefault"))
    message.IsDefault = new Ralvorix.Asset.GRPC.NullableBool
    {
        Data = (bool)TypesMapper.GetDefaultProperty(entity.isDefault, "isDefault")
    };

if (TypesMapper.CheckFieldExists(entity, "isInitial"))
    message.IsInitial = new Ralvorix.Asset.GRPC.NullableBool
    {
        Data = (bool)TypesMapper.GetDefaultProperty(entity.isInitial, "isInitial")
    };

if (TypesMapper.CheckFieldExists(entity, "isRoot"))
    message.IsRoot = new Ralvorix.Asset.GRPC.NullableBool
    {
        Data = (bool)TypesMapper.GetDefaultProperty(entity.isRoot, "isRoot")
    };

if (TypesMapper.CheckFieldExists(entity, "isVerified"))
    message.IsVerified = new Ralvorix.Asset.GRPC.NullableBool
    {
        Data = (bool)TypesMapper.GetDefaultProperty(entity.isVerified, "isVerified")
    };

// supportedService, state and availabilityStatus are copied as plain strings with no check on
// their values.
if (TypesMapper.CheckFieldExists(entity, "supportedService"))
    message.SupportedService = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.supportedService, "supportedService")
    };

if (TypesMapper.CheckFieldExists(entity, "state"))
    message.State = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.state, "state")
    };

if (TypesMapper.CheckFieldExists(entity, "availabilityStatus"))
    message.AvailabilityStatus = new Stream.GRPC.NullableString
    {
        Data = TypesMapper.GetStringProperty(entity.availabilityStatus, "availabilityStatus")
    };

    // The key reads the id copied above, tagged with the entity type "O365Domain" and with no
    // extra key parts.
    message.O365DomainKey = new Stream.GRPC.NullableString()
    {
        Data = KeyMapper.BuildKey(message.O365DomainId.Data, "O365Domain", installKey, null, null)
    };
    // The organization key is built only when the entity supplied o365OrganizationId. Otherwise
    // O365OrganizationKey stays unset.
    if (message.O365OrganizationId != null)
    {
        message.O365OrganizationKey = new Stream.GRPC.NullableString()
        {
            Data = KeyMapper.BuildKey(message.O365OrganizationId.Data, "O365Organization", installKey, null, null)
        };
    }

    return message;
}
    }
}
