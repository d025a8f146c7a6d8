/*
 * Converts a dynamic entity into a VmwareGuestSnapshot gRPC message by copying five string fields,
 * each wrapped in a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each field is checked with CheckFieldExists before it is read, so a field missing from the
    /// entity leaves its property null rather than set. nameof passes the literal member name, such
    /// as "guestId", as the lookup key.
    /// </summary>
    private static VmwareGuestSnapshot DynamicToDeprecatedVmwareGuestSnapshot(dynamic entity)
    {
        // For example, an entity carrying guestId and name but no createTime gives wrapped GuestId
        // and Name values, while CreateTime stays null.
        var entityGrpc = new VmwareGuestSnapshot
        {
            VmwareGuestsnapshotId = TypesMapper.CheckFieldExists(entity, nameof(entity.vmwareGuestsnapshotId))
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.vmwareGuestsnapshotId, nameof(entity.vmwareGuestsnapshotId))
                }
                : null,
            InternalKey = TypesMapper.CheckFieldExists(entity, nameof(entity.internalKey))
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.internalKey, nameof(entity.internalKey))
                }
                : null,
            GuestId = TypesMapper.CheckFieldExists(entity, nameof(entity.guestId))
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.guestId, nameof(entity.guestId))
                }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, nameof(entity.name))
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, nameof(entity.name))
                }
                : null,
            CreateTime = TypesMapper.CheckFieldExists(entity, nameof(entity.createTime))
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.createTime, nameof(entity.createTime))
                }
                : null
        };
        // The message is returned with unset fields still null.
        return entityGrpc;
    }
}
