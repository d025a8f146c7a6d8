/*
 * Converts a dynamically typed record into the gRPC LinuxUserGroupMembership message, as one piece
 * of the partial AssetMapper class. Each of the three fields is copied only when the source record
 * has it.
 */
using Grpc.Core;
using Ralvorix.Model.Asset;
using lss = Ralvorix.Sync.GRPC;
using lsa = Ralvorix.Asset.GRPC;
using Grpc.Net.Client;
using Newtonsoft.Json;
using System.Dynamic;
using Ralvorix.Model.AssetCommon;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static lsa.LinuxUserGroupMembership DynamicToLinuxUserGroupMembership(dynamic entity)
        {
            // A field missing from entity leaves its message field null rather than an empty
            // NullableString wrapper. For example, an entity with only id and memberUserId yields
            // a null MemberGroupId.
            return new lsa.LinuxUserGroupMembership
            {
                Id = TypesMapper.CheckFieldExists(entity, "id")? new Ralvorix.Stream.GRPC.NullableString
                            {
                                Data = TypesMapper.GetStringProperty(entity.id, "id")
                            }: null,
                MemberUserId = TypesMapper.CheckFieldExists(entity, "memberUserId")? new Ralvorix.Stream.GRPC.NullableString
                            {
                                Data = TypesMapper.GetStringProperty(entity.memberUserId, "memberUserId")
                            }: null,
                MemberGroupId = TypesMapper.CheckFieldExists(entity, "memberGroupId")? new Ralvorix.Stream.GRPC.NullableString
                            {
                                Data = TypesMapper.GetStringProperty(entity.memberGroupId, "memberGroupId")
                            }: null
            };
        }
    }
}
