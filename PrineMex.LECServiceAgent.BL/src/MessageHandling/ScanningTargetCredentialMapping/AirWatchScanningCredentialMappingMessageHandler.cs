/*
 * Routes credential-mapping messages for VMwareWorkspaceOneUemScanningTarget targets through the
 * generic scanning-target credential handler, passing it the mapping and target repositories and
 * the shared services. Only two pieces are supplied here: the system-update cache item to flag
 * after a write, and the fixed target-type string given to the base's MapToDomainObject overload.
 * Add, update and delete handling all come from the base class.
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

public class AirWatchScanningCredentialMappingMessageHandler : 
    DefaultScanningTargetCredentialMessageHandler<VMwareWorkspaceOneUemScanningTargetCredential, VMwareWorkspaceOneUemScanningTarget, ScanningTargetCredentialDto>
{
  /// <summary>
  /// Parameters are passed to the base in its own order, which differs from the order declared
  /// here.
  /// </summary>
  public AirWatchScanningCredentialMappingMessageHandler(
          IVMwareWorkspaceOneUemScanningTargetCredentialRepository repository,
          IVMwareWorkspaceOneUemScanningTargetRepository targetRepository,
          ISystemCredentialRepository systemCredentialRepository,
          IDbContextFactory dbContextFactory,
          ISystemUpdateRepository systemUpdateRepository,
          IDateTimeService dateTimeService,
          ICloudConfigurationRepository cloudConfigurationRepository,
          IRoundTripJobExecutorFactory jobExecutorFactory,
          IScanConfig scanConfig,
          ILogging logging)
        : base(repository, systemCredentialRepository, dbContextFactory, systemUpdateRepository, dateTimeService, logging, targetRepository, cloudConfigurationRepository, jobExecutorFactory, scanConfig)
    {
    }

    /// <summary>
    /// Flags SearchScanCredentialsVmWareUem, the cache item tied to this target type, instead of
    /// the general credential item.
    /// </summary>
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context,
            SystemUpdate.SearchScanCredentialsVmWareUem);
    }

    /// <summary>
    /// Forwards to the base overload with this handler's target-type string. The
    /// delete-existing-mappings flag passes through unchanged and defaults to false.
    /// </summary>
    protected override List<VMwareWorkspaceOneUemScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        return MapToDomainObject(dtoObject, context, "Workspace ONE UEM", updateWithDeleteExistingMappings);
    }
}
