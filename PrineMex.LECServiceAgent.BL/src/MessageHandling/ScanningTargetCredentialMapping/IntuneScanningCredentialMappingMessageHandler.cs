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
/// Message handler for intune scanning credentials.
/// </summary>
public class IntuneScanningCredentialMappingMessageHandler(
    IIntuneScanningTargetCredentialRepository repository,
    IIntuneScanningTargetRepository targetRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    ISystemCredentialRepository systemCredentialRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig,
    ILogging logging)
    : DefaultScanningTargetCredentialMessageHandler<IntuneScanningTargetCredential,
        IntuneScanningTarget,
        ScanningTargetCredentialDto>(
        repository,
        systemCredentialRepository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        logging, targetRepository, cloudConfigurationRepository, jobExecutorFactory, scanConfig)
{
    /// <summary>
    /// Refreshes the cached <see cref="SystemUpdate.IntuneScanningTargetToCredential"/> data so that
    /// downstream services immediately see the newly inserted credential mapping.
    /// </summary>
    /// <param name="context">Active database context participating in the transaction.</param>
    protected override void InvalidateCache(IDbContext context)
    {
        // This refreshes only the IntuneScanningTargetToCredential cache item. Consumers of that
        // item would otherwise keep serving the mappings as they were before this message.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneScanningTargetToCredential);
    }

    /// <summary>
    /// Maps a data transfer object to a list of Intune-specific domain objects.
    /// </summary>
    /// <param name="dtoObject">Data transfer object containing credential mapping information.</param>
    /// <param name="context">Database context for data operations.</param>
    /// <param name="updateWithDeleteExistingMappings">Flag indicating whether existing mappings should be deleted before mapping.</param>
    /// <returns>List of domain objects mapped from the DTO.</returns>
    protected override List<IntuneScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // The label only names the target type in "not found" exception messages. Id fixing, the
        // optional delete and the id reuse all happen in the shared base overload.
        return MapToDomainObject(dtoObject, context, "IntuneScanningTarget", updateWithDeleteExistingMappings);
    }
}
