/*
 * Maps Windows credential DTOs for a single asset to UniqueWindowsCredential rows, keyed by the
 * asset's AssetUnique and each credential's CredId. Missing credential ids are resolved first. On
 * update, rows for this asset whose credentials are no longer listed are deleted. Then one entity
 * is built per listed credential, reusing the stored row Id where one exists. The WindowsCreds
 * cache item is refreshed after each entity is handled.
 */
using System.Collections.Generic;
using System.Linq;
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

public class WindowsComputerScanningCredentialMappingMessageHandler(
    IUniqueWindowsCredentialRepository repository,
    IDbContextFactory dbContextFactory,
    ISystemCredentialRepository systemCredentialRepository,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig,
    ILogging logging) : ScanningTargetCredentialMessageHandler<UniqueWindowsCredential, UniqueWindowsCredentialDto>(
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
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WindowsCreds);
    }

    protected override List<UniqueWindowsCredential> MapToDomainObject(UniqueWindowsCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // fix for old behavior: the 'update' ocurred on multiple credentials, and gave credId=0 for each credential, so now we need to check
        // if at least one credential is found.
        FixEmptyCredentialId(dtoObject, context, "unique Windows Credentials");

        // The deletion must follow FixEmptyCredentialId so that resolved ids, not zeros, are
        // compared against stored rows.
        if (updateWithDeleteExistingMappings)
        {
            DeleteExistingMappings(dtoObject, context, e => e.AssetUnique == dtoObject.AssetUnique);
        }

        var mapToDomainObject = new List<UniqueWindowsCredential>();

        foreach (var credential in dtoObject.Credentials)
        {
            // For example, if asset A and CredId 5 already have a row with Id 12, the new entity
            // gets Id 12; otherwise Id stays at its default value.
            var id = Repository.FindByAsNoTracking(e => e.CredId == credential.CredId && e.AssetUnique == dtoObject.AssetUnique, context).FirstOrDefault()?.Id;
            mapToDomainObject.Add(new UniqueWindowsCredential
            {
                CredId = credential.CredId,
                AssetUnique = dtoObject.AssetUnique,
                Id = id ?? default,
                CloudId = credential.CloudId,
            });
        }

        // One entity per DTO credential, so a CredId listed twice yields two entities with the
        // same Id.
        return mapToDomainObject;
    }
}
