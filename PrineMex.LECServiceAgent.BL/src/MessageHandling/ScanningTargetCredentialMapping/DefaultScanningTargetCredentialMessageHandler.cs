using ScanSchedule = PrineMex.Domain.ScanSchedules.ScanSchedule;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

/// <summary>
/// Abstract message handler implementation for scanning target credentials, 
/// providing default mapping and handling logic extending the 
/// <see cref="ScanningTargetCredentialMessageHandler{T,TDto}"/> class.
/// </summary>
/// <typeparam name="T">Entity type of the scanning target credential being processed.</typeparam>
/// <typeparam name="TInner">Inner scanning target type related to the message.</typeparam>
/// <typeparam name="TDto">Data transfer object type containing the credential information.</typeparam>
public abstract class DefaultScanningTargetCredentialMessageHandler<T, TInner, TDto>(
    IRepositoryBase<T> repository,
    ISystemCredentialRepository systemCredentialRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ILogging logging,
    IScanningTargetRepository<TInner> targetRepository,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig)
    : ScanningTargetCredentialMessageHandler<T, TDto>(repository,
        systemCredentialRepository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
    where T : ScanningTargetCredential<TInner>, IEntity, new()
    where TInner : ScanningTarget<ScanSchedule>
    where TDto : ScanningTargetCredentialDto
{
    /// <summary>
    /// Represents the scanning target repository associated with the message handler,
    /// allowing interactions with scanning targets based on the provided type parameter.
    /// </summary>
    protected readonly IScanningTargetRepository<TInner> TargetRepository = targetRepository ?? throw new ArgumentNullException(nameof(targetRepository));

    /// <summary>
    /// Updates the target's cloud ID with the provided value from the DTO if not already set.
    /// </summary>
    /// <param name="param">Scanning target credential domain object to update.</param>
    /// <param name="dto">Data transfer object containing new cloud ID information.</param>
    /// <param name="context">Database context used for the update operation.</param>
    protected override void UpdateTargetWithCloudId(T param, TDto dto, IDbContext context)
    {
        // A missing target is not an error here; the method just returns and leaves nothing to
        // update.
        var target = TargetRepository.FindById(param.ScanningTargetId, context);

        // An existing cloud id is never overwritten, so only the first message that carries a
        // cloud id for this target sets it. A whitespace-only value counts as unset and gets
        // replaced.
        if (target == null || !string.IsNullOrWhiteSpace(target.CloudId))
            return;

        target.CloudId = dto.ScanningTargetCloudId;

        TargetRepository.UpdateAndSave(target, context);
    }

    /// <summary>
    /// Maps a data transfer object to a list of domain objects, handling credential mappings
    /// and optionally deleting existing mappings before update.
    /// </summary>
    /// <param name="dtoObject">Data transfer object containing the mapping information.</param>
    /// <param name="context">Database context used for querying and updating domain entities.</param>
    /// <param name="credentialName">Name of the credential used for error messages.</param>
    /// <param name="updateWithDeleteExistingMappings">Flag indicating whether existing mappings should be deleted before mapping.</param>
    /// <returns>List of mapped domain entities.</returns>
    protected List<T> MapToDomainObject(TDto dtoObject, IDbContext context, string credentialName, bool updateWithDeleteExistingMappings = false)
    {
        // The target id must be resolved before any lookup or delete below. Those filters compare
        // ScanningTargetId, and with a zero id they would match no rows.
        FixEmptyScanningTargetId(dtoObject, context, credentialName);

        FixEmptyCredentialId(dtoObject, context, credentialName);

        // The delete is scoped to this one target, so mappings of other targets survive. It runs
        // before the per-credential lookup below, so that lookup sees the table after the delete.
        if (updateWithDeleteExistingMappings)
            DeleteExistingMappings(dtoObject, context, x => x.ScanningTargetId == dtoObject.ScanningTargetId);

        var scanningTargetCredentials = new List<T>();

        // An empty credential list yields an empty result. With the delete flag set, that clears
        // the target's mappings and adds nothing.
        foreach (var systemCredentialMappingDto in dtoObject.Credentials)
        {
            // Reusing the id of an existing row for the same credential and target turns a
            // repeated message into an update instead of a duplicate row. The read is untracked so
            // that no tracked instance clashes with the new entity that carries the same id.
            var id = Repository.FindByAsNoTracking(x => x.CredId == systemCredentialMappingDto.CredId && x.ScanningTargetId == dtoObject.ScanningTargetId, context).FirstOrDefault()?.Id;


            // When no row matches, the id is left at its default, so each new mapping built from
            // this message gets its own key when it is saved.
            var scanningTargetCredential = new T
            {
                CredId = systemCredentialMappingDto.CredId,
                ScanningTargetId = dtoObject.ScanningTargetId,
                Priority = systemCredentialMappingDto.Priority,
                Id = id ?? default,
                CloudId = systemCredentialMappingDto.CloudId
            };

            scanningTargetCredentials.Add(scanningTargetCredential);
        }

        return scanningTargetCredentials;
    }

    /// <summary>
    /// Ensures the <see cref="ScanningTargetCredentialDto.ScanningTargetId"/> is set based on the provided DTO,
    /// throwing an exception if the scanning target cannot be located.
    /// </summary>
    /// <param name="dtoObject">Data transfer object potentially missing the scanning target ID.</param>
    /// <param name="context">Database context used for querying scanning targets.</param>
    /// <param name="credentialName">Name of the credential used to construct informative exceptions.</param>
    protected void FixEmptyScanningTargetId(TDto dtoObject, IDbContext context, string credentialName)
    {
        // Zero means the sender gave only a cloud id, so the database id is looked up from it. The
        // first matching target wins.
        if (dtoObject.ScanningTargetId == 0)
        {
            dtoObject.ScanningTargetId = TargetRepository.FindByAsNoTracking(x => x.CloudId == dtoObject.ScanningTargetCloudId, context).FirstOrDefault()?.Id ?? 0;
        }

        // This is checked again after the lookup, because "?? 0" turns "not found" back into zero.
        // The exception stops the whole mapping, so nothing is deleted or saved.
        if (dtoObject.ScanningTargetId == 0)
        {
            // The message always shows databaseId = 0 at this point. Only the cloud id tells which
            // target was missing.
            throw new MessageHandlerException($"The scanning target ({credentialName}) that match with databaseId = {dtoObject.ScanningTargetId} and cloudId = {dtoObject.ScanningTargetCloudId} could not be found");
        }
    }
}
