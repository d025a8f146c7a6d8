/*
 * Routes credential-mapping messages for AzureScanningTarget targets through the generic
 * scanning-target credential handler, passing it the mapping and target repositories and the
 * shared services. It supplies the cache item to flag after a write and the target-type string for
 * the base's MapToDomainObject overload. Unlike its sibling handlers, it also overrides update
 * handling; add and delete come from the base class.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.BL;
using PrineMex.Utilities;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping;

public class AzureScanningCredentialMappingMessageHandler : 
    DefaultScanningTargetCredentialMessageHandler<AzureScanningTargetCredential, AzureScanningTarget, ScanningTargetCredentialDto>
{
  /// <summary>
  /// Takes the context factory before the credential repository; the base call passes the
  /// parameters in the base's own order.
  /// </summary>
  public AzureScanningCredentialMappingMessageHandler(
      IAzureScanningTargetCredentialRepository repository,
      IAzureScanningTargetRepository targetRepository,
      IDbContextFactory dbContextFactory,
      ISystemCredentialRepository systemCredentialRepository,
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
    /// Sends updates through GenericHandle with a do-nothing per-item callback and true as the
    /// final argument, instead of leaving update handling to the base class.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleUpdate(ScanningTargetCredentialDto param, IDbConnection connection)
    {
      return GenericHandle(param, connection, OnPremToLecMessageAction.Update, (t, ctx) => { }, true);
    }

    protected override void InvalidateCache(IDbContext context)
  {
    // Flags SearchScanCredentialsSystemAzure, the cache item tied to this target type, instead of
    // the general credential item.
    SystemUpdateRepository.UpdateCacheItems(context,
        SystemUpdate.SearchScanCredentialsSystemAzure);
    }

  protected override List<AzureScanningTargetCredential>
    MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
  {
        // Uses "AzureScanningTarget" as the target-type string. The delete-existing-mappings flag
        // passes through unchanged and defaults to false.
        return MapToDomainObject(dtoObject, context, "AzureScanningTarget", updateWithDeleteExistingMappings);
    }
}
