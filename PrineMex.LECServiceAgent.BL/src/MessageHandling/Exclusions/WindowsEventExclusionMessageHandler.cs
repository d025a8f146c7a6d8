/*
 * Plugs Windows event exclusions into the shared exclusion message handler. The generic base class
 * receives the repository and services, while this subclass decides how an incoming
 * WindowsEventExclusionDto becomes a WindowsEventExclusion and which SystemUpdate cache item is
 * updated after a change. Both members are protected overrides for the base class to use, and the
 * subclass keeps no state.
 */
using PrineMex.LECServiceAgent.Domain;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AssetExclusion;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions;
using PrineMex.LECServiceAgent.Domain.Dto.AssetExclusions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using PrineMex.BL;
using PrineMex.Logging;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions;

public class WindowsEventExclusionMessageHandler : DefaultExclusionMessageHandler<WindowsEventExclusion, WindowsEventExclusionDto>
{
    /// <summary>
    /// Arguments reach the base in its own order, with the repository first, not in the order of
    /// this constructor's parameters.
    /// </summary>
    public WindowsEventExclusionMessageHandler(IDbContextFactory dbContextFactory,
                                               IDateTimeService dateTimeService,
                                               IWindowsEventExclusionRepository windowsEventExclusionRepository,
                                               ISystemUpdateRepository systemUpdateRepository,
                                               ICloudConfigurationRepository cloudConfigurationRepository,
                                               IRoundTripJobExecutorFactory jobExecutorFactory,
                                               IScanConfig scanConfig,
                                               ILogging logging)
        : base(windowsEventExclusionRepository,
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
        // Marks the SystemUpdate.WindowsEventExclusion cache item through the caller's context
        // rather than a new one.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WindowsEventExclusion);
    }

    protected override WindowsEventExclusion MapToDomainObject(WindowsEventExclusionDto dtoObject)
    {
        // Only EventCode is converted, to its string form, so 4625 becomes "4625". The
        // null-conditional call leaves a missing code null instead of throwing. Every other field
        // is copied as it is.
        return new WindowsEventExclusion
        {
            Id = dtoObject.Id,
            EventName = dtoObject.EventName,
            EventCode = dtoObject.EventCode?.ToString(),
            Comment = dtoObject.Comment,
            CloudId = dtoObject.CloudId,
        };
    }
}
