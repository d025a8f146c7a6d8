/*
 * Maps a dynamic entity to a SoftwareSource by checking fields in a fixed order: a true msi flag
 * wins, then a true msStore flag, then a source field cast directly to the enum.
 */
#nullable enable
using Google.Protobuf.WellKnownTypes;
using PrineMex.Logging;
using SqlKata;
using System.Collections.Concurrent;
using System.Dynamic;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        private static Asset.GRPC.SoftwareSource MapSoftwareSource(dynamic entity)
        {
            // Stays at the enum's zero value when no listed field exists or both flags are false
            // without a source field.
            Asset.GRPC.SoftwareSource result = default;
            if (TypesMapper.CheckFieldExists(entity, "msi") && TypesMapper.GetDefaultProperty(entity.msi, "msi"))
            {
                result = Asset.GRPC.SoftwareSource.Msi;
            }
            else if (TypesMapper.CheckFieldExists(entity, "msStore") && TypesMapper.GetDefaultProperty(entity.msStore, "msStore"))
            {
                result = Asset.GRPC.SoftwareSource.MsStore;
            }
            else if (TypesMapper.CheckFieldExists(entity, "source"))
            {
                // A source field is read only when neither flag was true.
                result = (Asset.GRPC.SoftwareSource)TypesMapper.GetDefaultProperty(entity.source, "source");
            }
            return result;
        }
    }
}
