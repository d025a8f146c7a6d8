/*
 * Handles credential mapping messages for Office 365 scanning targets through the generic handler
 * in its base class, which receives every repository and service passed to the constructor. Only
 * two target-specific parts are supplied here: the cache item to mark after changes and the type
 * string used when mapping DTOs to rows.
 */
using System.Collections.Generic;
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

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public class Office365ScanningCredentialMappingMessageHandler : DefaultScanningTargetCredentialMessageHandler<
        Office365ScanningTargetCredential, Office365ScanningTarget, ScanningTargetCredentialDto>
    {
        public Office365ScanningCredentialMappingMessageHandler(
            IOffice365ScanningTargetCredentialRepository repository,
            IOffice365ScanningTargetRepository targetRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            ISystemCredentialRepository systemCredentialRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig,
            ILogging logging) : base(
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
        }

        /// <summary>
        /// Marks the O365 cache item as changed, where the IP range handler marks the
        /// agents-with-sites item instead.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.O365);
        }

        /// <summary>
        /// Forwards to the base overload with "Office365" added; the flag defaults to false, so
        /// callers that leave it out pass false.
        /// </summary>
        protected override List<Office365ScanningTargetCredential> MapToDomainObject(ScanningTargetCredentialDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            return MapToDomainObject(dtoObject, context, "Office365", updateWithDeleteExistingMappings);
        }
    }
}
