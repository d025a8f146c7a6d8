/*
 * Converts a loosely typed dynamic record into a gRPC User message, one property at a time. For
 * each property it asks TypesMapper whether the source field exists, and only then reads it with
 * the TypesMapper getter that suits the wrapper type. Absent fields stay null, so a missing value
 * can be told apart from a default one. The alias makes NullableString bind to the
 * Ralvorix.Stream.GRPC type rather than any other type of that name in scope.
 */
using System.Dynamic;
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each field name appears twice, once in the existence check and once in the getter, so
        /// renaming a source field means changing both.
        /// </summary>
        private static User DynamicToUser(dynamic entity)
        {
            // lastChanged is read with the date-time getter yet stored in a NullableString, and
            // accountType goes into a NullableFloat, so changing a property's type in the message
            // means picking the matching getter here.
            return new User
            {
                UserId = TypesMapper.CheckFieldExists(entity, "userId")?new NullableString { Data = TypesMapper.GetStringProperty(entity.userId, "userId") }:null,
                AccountType = TypesMapper.CheckFieldExists(entity, "accountType")?new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.accountType, "accountType")}:null,
                Disabled = TypesMapper.CheckFieldExists(entity, "disabled")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.disabled, "disabled")}:null,
                FullName = TypesMapper.CheckFieldExists(entity, "fullName")?new NullableString { Data = TypesMapper.GetStringProperty(entity.fullName, "fullName") }:null,
                Lockout = TypesMapper.CheckFieldExists(entity, "lockout")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.lockout, "lockout")}:null,
                Name = TypesMapper.CheckFieldExists(entity, "name")?new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }:null,
                PasswordChangeable = TypesMapper.CheckFieldExists(entity, "passwordChangeable")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.passwordChangeable, "passwordChangeable")}:null,
                PasswordExpires = TypesMapper.CheckFieldExists(entity, "passwordExpires")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.passwordExpires, "passwordExpires")}:null,
                PasswordRequired = TypesMapper.CheckFieldExists(entity, "passwordRequired")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.passwordRequired, "passwordRequired")}:null,
                SecurityIdentifierId = TypesMapper.CheckFieldExists(entity, "securityIdentifierId")?new NullableString { Data = TypesMapper.GetStringProperty(entity.securityIdentifierId, "securityIdentifierId") }:null,
                Status = TypesMapper.CheckFieldExists(entity, "status")?new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }:null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")?new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }:null,
                BuildInAdmin = TypesMapper.CheckFieldExists(entity, "buildInAdmin")?new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.buildInAdmin, "buildInAdmin")}:null,
            };
        }
    }
}
