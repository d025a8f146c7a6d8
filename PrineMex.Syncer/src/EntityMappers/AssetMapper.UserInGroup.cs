/*
 * Builds a gRPC UserInGroup message from a dynamically typed source record, part of the static
 * AssetMapper partial class. Each message field is wrapped in a nullable type and filled only when
 * TypesMapper.CheckFieldExists finds the matching key, so absent keys stay null rather than
 * becoming default values.
 */
namespace PrineMex.Syncer.EntityMappers
{
    using Ralvorix.Asset.GRPC;
    using Ralvorix.Stream.GRPC;

    public static partial class AssetMapper
    {
        /// <summary>
        /// Called with a dynamic entity, so member access and the float and bool casts are bound at
        /// runtime rather than checked when compiling.
        /// </summary>
        private static UserInGroup DynamicToUserInGroup(dynamic entity)
        {
            // LastChanged is typed as a NullableString, so it carries whatever
            // TypesMapper.GetDateTimeProperty returns, not a date type.
            return new UserInGroup
            {
                UserInGroupId =
                    TypesMapper.CheckFieldExists(entity, "userInGroupId")
                        ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userInGroupId, "userInGroupId") }
                        : null,
                GroupName =
                    TypesMapper.CheckFieldExists(entity, "groupName")
                        ? new NullableString { Data = TypesMapper.GetStringProperty(entity.groupName, "groupName") }
                        : null,
                DomainName =
                    TypesMapper.CheckFieldExists(entity, "domainName")
                        ? new NullableString { Data = TypesMapper.GetStringProperty(entity.domainName, "domainName") }
                        : null,
                UserName =
                    TypesMapper.CheckFieldExists(entity, "userName")
                        ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userName, "userName") }
                        : null,
                AccountType =
                    TypesMapper.CheckFieldExists(entity, "accountType")
                        ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.accountType, "accountType") }
                        : null,
                AdminGroup =
                    TypesMapper.CheckFieldExists(entity, "adminGroup")
                        ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.adminGroup, "adminGroup") }
                        : null,
                LastChanged =
                    TypesMapper.CheckFieldExists(entity, "lastChanged")
                        ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                        : null
            };
        }
    }
}
