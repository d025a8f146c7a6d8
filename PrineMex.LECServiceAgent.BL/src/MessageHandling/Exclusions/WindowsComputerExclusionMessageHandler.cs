/*
 * Handles Windows computer exclusions by specializing the generic exclusion message handler, which
 * receives the repository, services and factories. This subclass keeps no state of its own. It
 * supplies only two type-specific pieces: how a WindowsComputerExclusionDto becomes a
 * WindowsComputerExclusion domain object, and which system-update cache item is marked when these
 * exclusions change.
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

public class WindowsComputerExclusionMessageHandler : DefaultExclusionMessageHandler<WindowsComputerExclusion, WindowsComputerExclusionDto>
{
    /// <summary>
    /// Every dependency is passed on unchanged. The base constructor takes the repository first and
    /// dateTimeService after systemUpdateRepository, so the argument order must follow the base
    /// signature rather than this parameter list.
    /// </summary>
    public WindowsComputerExclusionMessageHandler(IDbContextFactory dbContextFactory,
                                                  IDateTimeService dateTimeService,
                                                  IWindowsComputerExclusionRepository windowsComputerExclusionRepository,
                                                  ISystemUpdateRepository systemUpdateRepository,
                                                  ICloudConfigurationRepository cloudConfigurationRepository,
                                                  IRoundTripJobExecutorFactory jobExecutorFactory,
                                                  IScanConfig scanConfig,
                                                  ILogging logging)
        : base(windowsComputerExclusionRepository,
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
        // Uses the context handed in by the caller instead of opening one from the factory, keyed
        // by SystemUpdate.WindowsComputerExclusions.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WindowsComputerExclusions);
    }

    protected override WindowsComputerExclusion MapToDomainObject(WindowsComputerExclusionDto dtoObject)
    {
        // Copies six fields one to one, including AssetName and ServerName. Any other property of
        // the domain object keeps its default value.
        return new WindowsComputerExclusion
        {
            Id = dtoObject.Id,
            Comment = dtoObject.Comment,
            CloudId = dtoObject.CloudId,
            AssetExclusionReasonId = dtoObject.AssetExclusionReasonId,
            AssetName = dtoObject.AssetName,
            ServerName = dtoObject.ServerName,
        };
    }
}
