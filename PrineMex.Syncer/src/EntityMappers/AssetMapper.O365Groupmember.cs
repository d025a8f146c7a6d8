/*
 * Turns a dynamic group-membership record into an O365Groupmember message. It copies the member,
 * group and user ids when the entity has them and leaves missing ones null, then builds keys from
 * those ids with KeyMapper.BuildKey, scoped by the install key.
 */
using System.Text.Json.Nodes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using PrineMex.Syncer.Extensions;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static O365Groupmember DynamicToO365Groupmember(dynamic entity, string installKey)
    {
        // The member id is read first because the member key below is built from it.
        var mapper = new O365Groupmember
        {
            O365GroupmemberId = TypesMapper.CheckFieldExists(entity, "o365GroupmemberId")
                ? new NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.o365GroupmemberId, "o365GroupmemberId")
                }
                : null
        };
        
        mapper.O365GroupId = TypesMapper.CheckFieldExists(entity, "O365GroupId")
            ? new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.O365GroupId, "O365GroupId")
            }
            : null;
        
        mapper.O365UserId = TypesMapper.CheckFieldExists(entity, "O365UserId")
            ? new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.O365UserId, "O365UserId")
            }
            : null;
        
        // The member key is built from the member id without a presence check, so the entity is
        // expected to carry o365GroupmemberId.
        mapper.O365GroupmemberKey = new NullableString
        {
            Data = KeyMapper.BuildKey(mapper.O365GroupmemberId.Data, "O365Groupmember", installKey, null, null)
        };
        
        // A group key is built only when a group id was found; no key is built for the user id.
        if (mapper.O365GroupId is not null)
        {
            mapper.O365GroupKey = new NullableString
            {
                Data = KeyMapper.BuildKey(mapper.O365GroupId.Data, "O365Group", installKey, null, null)
            };
        }
        
        return mapper;
    }

}
