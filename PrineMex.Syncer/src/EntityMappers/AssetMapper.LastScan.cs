/*
 * Converts a dynamic entity into a LastScan message, wrapping each field the entity has and
 * leaving absent ones null. When a config code is present, its key is rebuilt from that code and
 * the install key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static LastScan DynamicToLastScan(dynamic entity, string? installKey)
        {
            // Absent fields leave the wrapper itself null rather than a wrapper with empty data.
            var lastScan = new LastScan()
            {
                LastScanId = TypesMapper.CheckFieldExists(entity, "lastScanId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastScanId, "lastScanId") } : null,
                CfgCode = TypesMapper.CheckFieldExists(entity, "cfgCode") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cfgCode, "cfgCode") } : null,
                LastTime = TypesMapper.CheckFieldExists(entity, "lastTime") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastTime, "lastTime") } : null,
                ScanTime = TypesMapper.CheckFieldExists(entity, "scanTime") ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.scanTime, "scanTime") } : null,
                CfgCodeKey = TypesMapper.CheckFieldExists(entity, "cfgCodeKey") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cfgCodeKey, "cfgCodeKey") } : null
            };

            // Runs after the initializer, so whenever cfgCode exists it replaces any cfgCodeKey
            // read from the entity; without cfgCode, that value or null stays.
            if (lastScan.CfgCode != null)
            {
                lastScan.CfgCodeKey = new NullableString { Data = KeyMapper.BuildKey(lastScan.CfgCode.Data, "WaitTime", installKey, null, null) };
            }

            return lastScan;
        }
    }
}
