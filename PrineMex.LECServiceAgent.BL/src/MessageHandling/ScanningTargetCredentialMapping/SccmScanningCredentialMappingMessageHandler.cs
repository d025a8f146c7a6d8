/*
 * Specializes the default credential-mapping handler for SCCM scanning targets and their
 * credentials. The shared add, update and delete flow then runs on SCCM entity types. Only two
 * things are set here: the cache item refreshed after each change, and the SCCM scan constant used
 * when mapping the incoming DTO.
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

public class SccmScanningCredentialMappingMessageHandler(
    ISccmScanningTargetCredentialRepository repository,
    ISccmScanningTargetRepository targetRepository,
    ISystemCredentialRepository systemCredentialRepository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    IScanConfig scanConfig,
    ILogging logging)
    : DefaultScanningTargetCredentialMessageHandler<SccmScanningTargetCredential, SccmScanningTarget, ScanningTargetCredentialDto>(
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
    /// Marks the SCCM scanning-credential cache item in the context that performed the change; the
    /// shared flow calls this after each entity is handled.
    /// </summary>
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SccmScanningCreds);
    }

    /// <summary>
    /// Passes the update flag through untouched and adds the SCCM credential constant to the base
    /// mapping call.
    /// </summary>
    protected override List<SccmScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        return base.MapToDomainObject(dtoObject, context, ScanConstants.SccmScanningTargetCredential, updateWithDeleteExistingMappings);
    }
}
