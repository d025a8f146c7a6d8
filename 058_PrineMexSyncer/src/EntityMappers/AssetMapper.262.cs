using Google.Protobuf.WellKnownTypes;
// using Ralvorix.AbContract.Modules.Services.Protocols; (no file holds this name)
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
// using Ralvorix.Model.AbModule; (no file holds this name)
// using Ralvorix.NetDbModel; (no file holds this name)
using Microsoft.IdentityModel.Tokens;
using System.Linq.Expressions;
// using Citrix = Ralvorix.NetDbModel.Citrix; (no file holds this name)
// using CitrixHostCrashDump = Ralvorix.NetDbModel.CitrixHostCrashDump; (no file holds this name)
// using CitrixVdaCrashDump = Ralvorix.NetDbModel.CitrixVdaCrashDump; (no file holds this name)
using DeprecatedCitrixHostCrashDump = Ralvorix.Asset.GRPC.CitrixHostCrashDump;
// using DeprecatedCitrixVdaCrashDump = Ralvorix.Asset.GRPC.CitrixVdaCrashDump; (no file holds this name)
// using DnsServerCache = Ralvorix.Scanning.GRPC.DnsServerCache; (no file holds this name)
// using ExtendedInfo = Ralvorix.NetDbModel.ExtendedInfo; (no file holds this name)
// using Finding = Ralvorix.AsServer.GRPC.Finding; (no file holds this name)
// using Link = Ralvorix.AssetCommon.GRPC.Link; (no file holds this name)
// using License = Ralvorix.AssetCommon.GRPC.License; (no file holds this name)
using NullableString = Ralvorix.Stream.GRPC.NullableString;
// using Shared = Ralvorix.AssetCommon.GRPC.Shared; (no file holds this name)
// using UserInfo = Ralvorix.Asset.GRPC.UserInfo; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Maps a dynamic scan record to the protobuf crash dump. A field absent from the source
        /// stays null, so the receiver can tell "not reported" apart from a reported empty value.
        /// </summary>
        private static DeprecatedCitrixHostCrashDump DynamicToDeprecatedCitrixHostCrashDump(dynamic entity)
        {
            // Each field is checked by name before it is read, because reading a missing member on
            // a dynamic object throws at run time. Size and crash time are carried as strings, not
            // converted to numbers or dates.
            var converted = new DeprecatedCitrixHostCrashDump
            {
                CitrixHostCrashDumpId = TypesMapper.CheckFieldExists(entity, "citrixHostCrashDumpId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixHostCrashDumpId, "citrixHostCrashDumpId") } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
                CrashTimestamp = TypesMapper.CheckFieldExists(entity, "crashTimestamp") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.crashTimestamp, "crashTimestamp") } : null
            };

            return converted;
        }
    }
}
