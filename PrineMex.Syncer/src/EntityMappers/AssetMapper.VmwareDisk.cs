/*
 * Builds a VmwareDisk message from a dynamic entity by copying five optional fields, each wrapped
 * as a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

  /// <summary>
  /// Only the five listed keys are read; any other key on the entity is ignored.
  /// </summary>
  private static VmwareDisk DynamicToVmwareDisk(dynamic entity)
  {
    // Each field is wrapped only when CheckFieldExists finds its key, so a missing key leaves that
    // property null. The size fields are carried as strings like the others.
    return new VmwareDisk
    {
      Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
      Url = TypesMapper.CheckFieldExists(entity, "url") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.url, "url") } : null,
      TotalSpace = TypesMapper.CheckFieldExists(entity, "totalSpace") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.totalSpace, "totalSpace") } : null,
      FreeSpace = TypesMapper.CheckFieldExists(entity, "freeSpace") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.freeSpace, "freeSpace") } : null,
      LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null
    };
  }
  

}
