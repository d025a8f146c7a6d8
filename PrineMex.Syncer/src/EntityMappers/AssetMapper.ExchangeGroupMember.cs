/*
 * Turns a dynamic entity into an ExchangeGroupMember message by copying up to four id fields, each
 * wrapped in a NullableString. It then derives member and group keys from those ids together with
 * the install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static ExchangeGroupMember DynamicToExchangeGroupMember(dynamic entity, string installKey)
        {
            // A field missing from the entity leaves its property null rather than wrapping an
            // empty value, so absent and empty can be told apart.
            var result = new ExchangeGroupMember
            {
                ExchangeGroupMemberId = TypesMapper.CheckFieldExists(entity, "exchangeGroupMemberId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeGroupMemberId, "exchangeGroupMemberId") } : null,
                ExchangeGroupId = TypesMapper.CheckFieldExists(entity, "exchangeGroupId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeGroupId, "exchangeGroupId") } : null,
                UserId = TypesMapper.CheckFieldExists(entity, "userId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userId, "userId") } : null,
                ChildGroupId = TypesMapper.CheckFieldExists(entity, "childGroupId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.childGroupId, "childGroupId") } : null
            };

            // A key is built only when its id was present. UserId and ChildGroupId never get a
            // derived key.
            if (result.ExchangeGroupMemberId != null)
            {
                result.ExchangeGroupMemberKey = new NullableString { Data = KeyMapper.BuildKey(result.ExchangeGroupMemberId.Data, nameof(KeyType.ExchangeGroupMember), installKey) };
            }

            if (result.ExchangeGroupId != null)
            {
                // The group key comes from the same install key, tying it to the member key.
                result.ExchangeGroupKey = new NullableString { Data = KeyMapper.BuildKey(result.ExchangeGroupId.Data, nameof(KeyType.ExchangeGroup), installKey) };
            }

            return result;
        }
    }
}
