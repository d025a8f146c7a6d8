/*
 * Builds a CitrixHostCrashDump from a dynamic entity, copying its size and crashTimestamp fields
 * into new objects whose Data holds what TypesMapper.GetStringProperty reads.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static CitrixHostCrashDump DynamicToCitrixHostCrashDump(dynamic entity)
        {
            // A property is filled only when CheckFieldExists finds its field; otherwise it is
            // left null rather than given an empty object.
            return new CitrixHostCrashDump
            {
                Size = (TypesMapper.CheckFieldExists(entity, "size"))
                    ? new() { Data = TypesMapper.GetStringProperty(entity.size, "size") }
                    : null,

                CrashTimestamp = (TypesMapper.CheckFieldExists(entity, "crashTimestamp"))
                    ? new() { Data = TypesMapper.GetStringProperty(entity.crashTimestamp, "crashTimestamp") }
                    : null,
            };
        }
    }    
}
