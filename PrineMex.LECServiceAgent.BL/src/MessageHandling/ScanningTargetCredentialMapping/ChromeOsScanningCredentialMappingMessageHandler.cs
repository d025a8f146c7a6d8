/*
 * Routes credential-mapping messages for ChromeOsScanningTarget targets through the generic
 * scanning-target credential handler, passing it the mapping and target repositories and the
 * shared services. Only two pieces are supplied here: the system-update cache item to flag after a
 * write, and the target-type string given to the base's MapToDomainObject overload. Add, update
 * and delete handling all come from the base class.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.BL;
using PrineMex.Utilities;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

public class ChromeOsScanningCredentialMappingMessageHandler : 
    DefaultScanningTargetCredentialMessageHandler<ChromeOsScanningTargetCredential, ChromeOsScanningTarget, ScanningTargetCredentialDto>
{
  /// <summary>
  /// Takes the system-update repository before the credential repository; the base call passes the
  /// parameters in the base's own order.
  /// </summary>
  public ChromeOsScanningCredentialMappingMessageHandler(
          IChromeOsScanningTargetCredentialRepository repository,
          IChromeOsScanningTargetRepository targetRepository,
          IDbContextFactory dbContextFactory,
          ISystemUpdateRepository systemUpdateRepository,
          ISystemCredentialRepository systemCredentialRepository,
          IDateTimeService dateTimeService,
          ICloudConfigurationRepository cloudConfigurationRepository,
          IRoundTripJobExecutorFactory jobExecutorFactory,
          IScanConfig scanConfig,
          ILogging logging)
        : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, dateTimeService, logging, targetRepository, cloudConfigurationRepository, jobExecutorFactory, scanConfig)
    {
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Flags SearchScanCredentialsChromeOs, the cache item tied to this target type, instead of
        // the general credential item.
        SystemUpdateRepository.UpdateCacheItems(context,
            SystemUpdate.SearchScanCredentialsChromeOs);
    }

    protected override List<ChromeOsScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // Uses "ChromeOs" as the target-type string. The delete-existing-mappings flag passes
        // through unchanged and defaults to false.
        return MapToDomainObject(dtoObject, context, "ChromeOs", updateWithDeleteExistingMappings);
    }
}
