/*
 * Handles workgroup or domain exclusions by specializing the generic exclusion message handler.
 * The subclass adds no state and forwards its repository, database context factory and services to
 * DefaultExclusionMessageHandler. It overrides two protected members: one maps a
 * WorkgroupOrDomainExclusionDto to a WorkgroupOrDomainExclusion, and the other marks the
 * WorkgroupOrDomainExclusions system-update cache item through a given context.
 */
using PrineMex.LECServiceAgent.Domain;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.IDL;
using PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using PrineMex.BL;
using PrineMex.Logging;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions;

public class WorkgroupOrDomainExclusionMessageHandler : DefaultExclusionMessageHandler<WorkgroupOrDomainExclusion, WorkgroupOrDomainExclusionDto>
{
    /// <summary>
    /// The base call wants the workgroup or domain exclusion repository first, so the argument
    /// order differs from the parameter order. Match the base signature when changing either list.
    /// </summary>
    public WorkgroupOrDomainExclusionMessageHandler(IDbContextFactory dbContextFactory,
                                                    IDateTimeService dateTimeService,
                                                    IWorkgroupOrDomainExclusionRepository workgroupOrDomainExclusionRepository,
                                                    ISystemUpdateRepository systemUpdateRepository,
                                                    ICloudConfigurationRepository cloudConfigurationRepository,
                                                    IRoundTripJobExecutorFactory jobExecutorFactory,
                                                    IScanConfig scanConfig,
                                                    ILogging logging)
        : base(workgroupOrDomainExclusionRepository,
               dbContextFactory,
               systemUpdateRepository,
               dateTimeService,
               cloudConfigurationRepository,
               jobExecutorFactory,
               scanConfig,
               logging)
    {
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Passes the received context on unchanged rather than creating one from the factory.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WorkgroupOrDomainExclusions);
    }

    protected override WorkgroupOrDomainExclusion MapToDomainObject(WorkgroupOrDomainExclusionDto dtoObject)
    {
        // Copies the domain name, server name and exclusion reason along with the id, cloud id and
        // comment. No asset name is set here, and unset properties keep their defaults.
        return new WorkgroupOrDomainExclusion
        {
            CloudId = dtoObject.CloudId,
            Comment = dtoObject.Comment,
            DomainName = dtoObject.DomainName,
            Id = dtoObject.Id,
            ServerName = dtoObject.ServerName,
            AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
        };
    }
}
