/*
 * Converts a dynamic entity into a VmwareGuestSnapshot, filling its internalKey, name and
 * createTime fields from the entity properties of the same names.
 */
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
                private static VmwareGuestSnapshot DynamicToVmwareGuestSnapshot(dynamic entity)
        {
            // A field gets a new Data holder when TypesMapper.CheckFieldExists reports the
            // property and is otherwise left null, so a missing property leaves that field unset.
            return new VmwareGuestSnapshot
            {
                InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey") ? new() { Data = (string)TypesMapper.GetStringProperty(entity.internalKey, "internalKey") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new() { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,
                CreateTime = TypesMapper.CheckFieldExists(entity, "createTime") ? new() { Data = (string)TypesMapper.GetStringProperty(entity.createTime, "createTime") } : null,
            };
        }
    }
}
