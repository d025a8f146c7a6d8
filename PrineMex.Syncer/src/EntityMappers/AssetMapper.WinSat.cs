/*
 * Builds a gRPC WinSat message from a dynamically typed entity, as part of the static AssetMapper
 * class. Each field is set only when the entity has that property; otherwise it stays null, so a
 * missing value stays distinct from a zero score or an empty string.
 */
using System.Text.Json;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Scanning;
using Ralvorix.Sync.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using WinSat = Ralvorix.Asset.GRPC.WinSat;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Reads each property through TypesMapper, passing the field name along with the value, and
    /// wraps the result in a nullable wrapper message.
    /// </summary>
    private static WinSat DynamicToWinSat(dynamic entity)
    {
        var winSat = new WinSat();
        winSat.WinSatId = TypesMapper.CheckFieldExists(entity, "winSatId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.winSatId, "winSatId") } : null;
        // The float casts are resolved at runtime by the dynamic binder, because
        // GetDefaultProperty is called with a dynamic argument.
        winSat.CpuScore = TypesMapper.CheckFieldExists(entity, "cpuScore") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.cpuScore, "cpuScore") } : null;
        winSat.D3DScore = TypesMapper.CheckFieldExists(entity, "d3DScore") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.d3DScore, "d3DScore") } : null;
        winSat.DiskScore = TypesMapper.CheckFieldExists(entity, "diskScore") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.diskScore, "diskScore") } : null;
        winSat.GraphicsScore = TypesMapper.CheckFieldExists(entity, "graphicsScore") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.graphicsScore, "graphicsScore") } : null;
        winSat.MemoryScore = TypesMapper.CheckFieldExists(entity, "memoryScore") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.memoryScore, "memoryScore") } : null;
        winSat.WinSprLevel = TypesMapper.CheckFieldExists(entity, "winSprLevel") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.winSprLevel, "winSprLevel") } : null;
        // The assessment state uses the same float wrapper as the scores.
        winSat.WinSatAssessmentState = TypesMapper.CheckFieldExists(entity, "winSatAssessmentState") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.winSatAssessmentState, "winSatAssessmentState") } : null;
        // The message carries the timestamp as a string, so GetDateTimeProperty's result is cast
        // to string.
        winSat.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
        
        // Fields absent from the entity remain null in the returned message.
        return winSat;
    }
}
