using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

/// <summary>
/// Message handler for unique ip address scanning credentials.
/// </summary>
public class IpAddressScanningCredentialMappingMessageHandler(
    IUniqueIpCredentialRepository repository,
    ISystemCredentialRepository systemCredentialRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig,
    ILogging logging)
    : ScanningTargetCredentialMessageHandler<UniqueIPCredential,
        UniqueIpCredentialDto>(
        repository,
        systemCredentialRepository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
{
    /// <summary>
    /// Invalidates the cached <see cref="SystemUpdate.UniqueIPCredentialMapping"/> configuration after persisting unique IP credential mappings.
    /// </summary>
    /// <param name="context">Active database context.</param>
    protected override void InvalidateCache(IDbContext context)
    {
        // Unique IP mappings have their own cache item. Refreshing either Intune item would leave
        // IP-based consumers on stale mappings.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.UniqueIPCredentialMapping);
    }

    /// <summary>
    /// Maps a data transfer object to a list of unique IP address domain objects, handling credential mappings
    /// and optionally deleting existing mappings before update.
    /// </summary>
    /// <param name="dtoObject">Data transfer object containing mapping information.</param>
    /// <param name="context">Database context used for querying and updating domain entities.</param>
    /// <param name="updateWithDeleteExistingMappings">Flag indicating whether existing mappings should be deleted before mapping.</param>
    /// <returns>List of mapped domain entities.</returns>
    protected override List<UniqueIPCredential> MapToDomainObject(UniqueIpCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // There is no scanning-target id to fix here, because the target is the IP address string
        // itself. Only the credential id needs resolving before the lookups below.
        FixEmptyCredentialId(dtoObject, context, "UniqueIpCredential");

        // The delete and lookup match on the exact IpAddress string, so two spellings of one
        // address count as different targets. A null address matches only rows whose address is
        // also null.
        if (updateWithDeleteExistingMappings)
            DeleteExistingMappings(dtoObject, context, x => x.IpAddress == dtoObject.IpAddress);

        var scanningTargetCredentials = new List<UniqueIPCredential>();

        foreach (var systemCredentialMappingDto in dtoObject.Credentials)
        {
            // An existing row for the same credential and IP keeps its id, so a resent message
            // updates rows instead of adding duplicates. The read is untracked to avoid clashing
            // with the entity built next.
            var id = Repository
                .FindByAsNoTracking(x => x.CredId == systemCredentialMappingDto.CredId && x.IpAddress == dtoObject.IpAddress, context)
                .FirstOrDefault()?.Id;
            
            var scanningTargetCredential = new UniqueIPCredential
            {
                CredId = systemCredentialMappingDto.CredId,
                IpAddress = dtoObject.IpAddress,
                Priority = systemCredentialMappingDto.Priority,
                Id = id ?? default,
                CloudId = systemCredentialMappingDto.CloudId
            };

            scanningTargetCredentials.Add(scanningTargetCredential);
        }

        return scanningTargetCredentials;
    }
}
