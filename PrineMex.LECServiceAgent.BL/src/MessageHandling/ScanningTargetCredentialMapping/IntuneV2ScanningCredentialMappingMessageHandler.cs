using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

/// <summary>
/// Message handler for intune V2 scanning credentials.
/// </summary>
public class IntuneV2ScanningCredentialMappingMessageHandler(
    IIntuneV2ScanningTargetCredentialRepository repository,
    IIntuneV2ScanningTargetRepository targetRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    ISystemCredentialRepository systemCredentialRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    ILogging logging,
    IScanConfig scanConfig)
    : DefaultScanningTargetCredentialMessageHandler<IntuneV2ScanningTargetCredential,
        IntuneV2ScanningTarget,
        ScanningTargetCredentialDto>(
        repository,
        systemCredentialRepository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        logging,
        targetRepository,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig)
{
    /// <summary>
    /// Invalidates the cached <see cref="SystemUpdate.IntuneScanningV2"/> settings following credential mapping persistence.
    /// </summary>
    /// <param name="context">Active database context.</param>
    protected override void InvalidateCache(IDbContext context)
    {
        // The V2 handler refreshes the IntuneScanningV2 item, not
        // IntuneScanningTargetToCredential. Mappings saved here therefore reach consumers only
        // through the V2 cache entry.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneScanningV2);
    }

    /// <summary>
    /// Maps a data transfer object to a list of Intune V2-specific domain objects.
    /// </summary>
    /// <param name="dtoObject">Data transfer object containing credential mapping information.</param>
    /// <param name="context">Database context for data operations.</param>
    /// <param name="updateWithDeleteExistingMappings">Flag indicating whether existing mappings should be deleted before mapping.</param>
    /// <returns>List of domain objects mapped from the DTO.</returns>
    protected override List<IntuneV2ScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // The label differs from the Intune handler's only so that error messages tell the two
        // target types apart. The mapping rules come from the same base code.
        return MapToDomainObject(dtoObject, context, "IntuneV2ScanningTarget", updateWithDeleteExistingMappings);
    }
}
