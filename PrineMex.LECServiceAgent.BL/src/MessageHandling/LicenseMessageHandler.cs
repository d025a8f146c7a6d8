/*
 * Applies an inbound license update by handing the license text and the raw database connection to
 * the license manager, inside a database context opened for this message. Only the update path is
 * overridden, and the outcome comes back as a single acknowledgement. It reports success when the
 * license manager returns and failure, carrying the exception, when anything throws.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.License.LicenseFactories;
using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    /// <summary>
    /// Handles inbound license update messages.
    /// </summary>
    public class LicenseMessageHandler : MessageHandler<string, LicenseDto>
    {
        private readonly ILicenseManager licenseManager;

        public LicenseMessageHandler(ILicenseManager licenseManager, IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) : base(
            dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory,
            scanConfig, logging)
        {
            // The license manager is required; construction throws without it.
            this.licenseManager = licenseManager ?? throw new ArgumentNullException(nameof(licenseManager));
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(LicenseDto param, IDbConnection dbConnection)
        {
            try
            {
                using (var context = this.DbContextFactory.Create(dbConnection, 33,
                           "UpdateLicense::LicenseMessageHandler", this.GetType().Name))
                {
                    // The success acknowledgement is built before the license update; if that
                    // update throws, it is discarded and the catch returns a failed one instead.
                    var result = this.CreateAcknowledgement(OnPremToLecMessageAction.UpdateIpLocation, param);

                    // The manager receives the connection itself, not the context opened above.
                    this.licenseManager.UpdateRalvorixLicense(param.License, dbConnection);

                    return new List<LecMessageResult>() { result };
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening the context or from the license manager are reported
                // here rather than rethrown.
                return new List<LecMessageResult>
                {
                    this.CreateAcknowledgement(OnPremToLecMessageAction.UpdateIpLocation, param, null, false, ex)
                };
            }
        }
    }
}
