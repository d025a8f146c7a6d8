/*
 * Connects Office 365 V2 scanning targets and their credentials to the generic default
 * credential-mapping handler through its type arguments. It also supplies the two hooks the shared
 * flow leaves open: which system-update cache item to mark after a change, and which scan constant
 * to pass when a DTO is turned into entities.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

public class Office365V2ScanningCredentialMappingMessageHandler(
    IOffice365V2ScanningTargetCredentialRepository repository,
    IOffice365V2ScanningTargetRepository targetRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    ISystemCredentialRepository systemCredentialRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    ILogging logging,
    IScanConfig scanConfig)
    : DefaultScanningTargetCredentialMessageHandler<Office365V2ScanningTargetCredential, Office365V2ScanningTarget, ScanningTargetCredentialDto>(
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
    /// Runs in the same context that just saved or removed a mapping, so the cache marker is
    /// written through that context; GenericHandle calls it once per mapped credential.
    /// </summary>
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Office365V2ScanningCreds);
    }

    /// <summary>
    /// Forwards the flag unchanged and adds the Office 365 V2 credential constant when calling the
    /// base overload.
    /// </summary>
    protected override List<Office365V2ScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        return base.MapToDomainObject(dtoObject, context, ScanConstants.Office365V2ScanningTargetCredential, updateWithDeleteExistingMappings);
    }
}
