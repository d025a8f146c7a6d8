/*
 * Converts a dynamically typed domain record into the gRPC AsDomain message, copying required
 * fields straight across and wrapping optional ones in nullable wrapper messages.
 */
using Ralvorix.ScanningAPI.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Expects entity to expose asDomainId, asServerId, domainName, netbiosName, scanNow and
    /// enabled, which are read without any presence check, unlike the optional fields.
    /// </summary>
    private static AsDomain DynamicToAsDomain(dynamic entity)
    {
        // Each optional field is wrapped only when TypesMapper.CheckFieldExists approves it;
        // otherwise the property stays null, so a missing field remains distinguishable from a
        // present one. The OU and site filter lists are built by DynamicToOuFilterList and
        // DynamicToSiteFilterList.
        return new AsDomain
        {
            AsDomainId = entity.asDomainId,
            AsServerId = entity.asServerId,
            DomainName = entity.domainName,
            NetbiosName = entity.netbiosName,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            ScanNow = entity.scanNow,
            LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") } : null,
            Enabled = entity.enabled,
            ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") } : null,
            OuFilters = TypesMapper.CheckFieldExists(entity, "ouFilters") ? new NullableOuFilterList { Data = DynamicToOuFilterList(entity.ouFilters) } : null,
            SiteFilters = TypesMapper.CheckFieldExists(entity, "siteFilters") ? new NullableSiteFilterList { Data = DynamicToSiteFilterList(entity.siteFilters) } : null,
            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
        };
    }
}
