/*
 * Converts a dynamic entity into the gRPC CitrixTemplate message, wrapping each field it finds in
 * a NullableString.
 */
using System.Security.Claims;
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because the parameter is dynamic, the reads of entity.citrixTemplateId and entity.name
        /// are bound at runtime rather than compile time.
        /// </summary>
        private static Ralvorix.Asset.GRPC.CitrixTemplate DynamicToDeprecatedCitrixTemplate(dynamic entity)
        {
            // A field is read only when CheckFieldExists reports it. Otherwise the property is set
            // to null, so a missing field stays distinguishable from one that is present.
            return new Ralvorix.Asset.GRPC.CitrixTemplate
            {
                CitrixTemplateId = TypesMapper.CheckFieldExists(entity, "citrixTemplateId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.citrixTemplateId, "citrixTemplateId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null
            };
        }
    }
}
