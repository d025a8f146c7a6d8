/*
 * Routes credential-mapping messages for AwsScanningRegion targets through the generic
 * scanning-target credential handler, passing it the region-mapping and region repositories and
 * the shared services. Only two pieces are supplied here: the system-update cache item to flag
 * after a write, and the target-type string given to the base's MapToDomainObject overload. Add,
 * update and delete handling all come from the base class.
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

public class AwsRegionScanningCredentialMappingMessageHandler : 
    DefaultScanningTargetCredentialMessageHandler<AwsScanningRegionCredential, AwsScanningRegion, ScanningTargetCredentialDto>
{
    /// <summary>
    /// Parameters are passed to the base in its own order, which differs from the order declared
    /// here.
    /// </summary>
    public AwsRegionScanningCredentialMappingMessageHandler(
        IAwsScanningRegionCredentialRepository repository,
        IAwsScanningRegionRepository targetRepository,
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
    /// Flags SearchScanCredentialsSystemAws, the cache item tied to region credentials, instead of
    /// the general credential item.
    /// </summary>
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context,
            SystemUpdate.SearchScanCredentialsSystemAws);
    }

    protected override List<AwsScanningRegionCredential>
      MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
    {
        // Uses "AwsScanningRegion" as the target-type string, matching the target class name. The
        // delete-existing-mappings flag passes through unchanged and defaults to false.
        return MapToDomainObject(dtoObject, context, "AwsScanningRegion", updateWithDeleteExistingMappings);
    }
}
