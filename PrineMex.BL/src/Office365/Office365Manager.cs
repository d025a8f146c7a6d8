/*
 * Runs Office 365 scans and records their outcome in the database. Scanning checks the client
 * prerequisites first. Save then stores the result's errors, replaces each organization by tenant
 * id, and writes the scanning target's status in a separate context. Other entry points disable
 * enabled targets once the Microsoft basic auth sunset check reports expiry, refreshing the target
 * cache, and clear the ScanNow flag on a server's targets when scanning is interrupted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Office365;
using PrineMex.IDL;
using PrineMex.IDL.Office365;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using Newtonsoft.Json;

namespace PrineMex.BL.Office365
{
    using PrineMex.Logging;
    using PrineMex.Utilities;
    using System.Collections.Immutable;
    using LogLevel = PrineMex.Logging.LogLevel;
    using LoggingType = PrineMex.Logging.LoggingType;

    public class Office365Manager : IOffice365Manager
    {
        private readonly IOffice365OrganizationRepository office365OrganizationRepository;
        private readonly IOffice365ScanningTargetRepository office365ScanningTargetRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;
        private readonly IErrorRepository errorRepository;
        private readonly IOffice365Client office365Client;
        private readonly IMsCloudServiceHelper msCloudServiceHelper;

        public Office365Manager(IOffice365Client office365Client, IErrorRepository errorRepository, IOffice365OrganizationRepository office365OrganizationRepository, IOffice365ScanningTargetRepository office365ScanningTargetRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig, IDateTimeService dateTimeService, IMsCloudServiceHelper msCloudServiceHelper)
        {
            this.office365OrganizationRepository = office365OrganizationRepository ?? throw new ArgumentNullException(nameof(office365OrganizationRepository));
            this.errorRepository = errorRepository ?? throw new ArgumentNullException(nameof(errorRepository));
            this.office365ScanningTargetRepository = office365ScanningTargetRepository ?? throw new ArgumentNullException(nameof(office365ScanningTargetRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.office365Client = office365Client ?? throw new ArgumentNullException(nameof(office365Client));
            this.msCloudServiceHelper = msCloudServiceHelper ?? throw new ArgumentNullException(nameof(msCloudServiceHelper));
        }

        /// <summary>
        /// Returns false and leaves targets untouched while the sunset check reports not expired;
        /// once it reports expiry it disables targets and returns true, even when none were
        /// enabled.
        /// </summary>
        public bool ProcessCheckMsBasicAuthSunsetDateExpired(
            IList<Office365ScanningTarget> targets)
        {
            if (!msCloudServiceHelper.CheckMsBasicAuthSunsetDateExpired())
            {
                return false;
            }

            DisableEnabledTargets(targets);
            return true;
        }

        private void DisableEnabledTargets(
            IEnumerable<Office365ScanningTarget> targets)
        {
            var enabledTargets = targets.Where(t => t.Enabled == true).ToList();
            // With no enabled target, the method returns before opening a context or refreshing
            // the cache.
            if (!enabledTargets.Any())
            {
                return;
            }

            using (IDbContext context =
                this.dbContextFactory.Create(59, "DisableScanningTargets",
                    "Service"))
            {
                // The Select sets Enabled to false as each item is enumerated, so the Where lets
                // every target through; each one is saved with its own UpdateAndSave call in the
                // shared context.
                foreach (var target in enabledTargets.Select(t =>
                             {
                                 t.Enabled = false;
                                 return t;
                             })
                             .Where(t => t.Enabled == false))
                {
                    target.Enabled = false;
                    office365ScanningTargetRepository.UpdateAndSave(target, context);
                }
            }

            // The target cache is refreshed once, after all targets are saved and the context is
            // disposed.
            scanConfig.Office365ScanningTargetCache.ForceUpdate();
        }

        public Office365ScanResult ScanOffice365(List<SystemCredential> credentials)
        {
            Office365PrerequisitesResult preResult = office365Client.PerformPrerequisites();
            // The property pattern is false for a null result as well as for Success false, so
            // both cases fall through to the error path.
            if (preResult is { Success: true })
            {
                return office365Client.ScanOffice365(credentials, scanConfig.ThisServer);
            }

            var result = new Office365ScanResult();
            // The returned result carries only scanning target errors: prerequisite errors are
            // copied over, and a null prerequisite result gets one fixed message.
            if (preResult != null)
            {
                result.ScanningTargetErrors.AddRange(preResult.Errors);
            }
            else
            {
                result.ScanningTargetErrors.Add("Unable to perform prerequisites on Office365");
            }

            return result;
        }

        public void Save(Office365ScanResult scanResult, int targetId, IDbContext dbContext)
        {
            // Errors and organizations are written through the caller's dbContext, but the target
            // update opens its own context, so it is saved separately from them.
            errorRepository.AddOrUpdateAndSave(scanResult.Errors, dbContext);
            foreach (var office365Organization in scanResult.Organizations)
            {
                AddToDatabase(office365Organization, dbContext);
            }

            UpdateScanningTarget(scanResult.ScanningTargetErrors, targetId);

        }

        public void UpdateScanningTarget(List<string> errors, int targetId)
        {
            using IDbContext context =
                this.dbContextFactory.Create(107, "UpdateScanningTarget",
                    "Service");
            var target = office365ScanningTargetRepository.GetByTargetId(targetId, context);
            // An unknown targetId is ignored without error.
            if (target != null)
            {
                // Errors are joined one per line, and an empty list sets ErrorText to an empty
                // string. ScanNow is reset and LastScanned is taken from the database clock.
                target.ErrorText = string.Join(Environment.NewLine, errors);
                target.LastScanned = dateTimeService.GetDatabaseDateTime();
                target.ScanNow = false;
                office365ScanningTargetRepository.UpdateAndSave(target, context);
            }
        }

        private void AddToDatabase(Office365Organization organization, IDbContext dbContext)
        {
            Logger.LogSection(LogSection.ScanOffice365, LogLevel.Verbose, "Check whether organization already exists");
            // An existing organization with the same TenantId is removed before the new one is
            // added, so a rescan replaces it rather than merging; if one scan result holds two
            // organizations with the same TenantId, the second replaces the first.
            var existingOrganization = office365OrganizationRepository.GetByTenantId(organization.TenantId, dbContext);
            if (existingOrganization != null)
            {
                office365OrganizationRepository.RemoveAndSave(existingOrganization, dbContext);
            }

            Logger.LogSection(LogSection.ScanOffice365, LogLevel.Verbose, "Save organization to database");
            office365OrganizationRepository.AddAndSave(organization, dbContext);
        }

        public void Interrupt(string scanServer, IDbContextFactory dbContextFactory)
        {
            Logger.LogSection(LogSection.ScanOffice365, LogLevel.Verbose, "Interrupt");
            using IDbContext context =
                dbContextFactory.Create(135, "GetInterruptibleO365Devices", "Service");
            // The context comes from the dbContextFactory parameter, not the injected field;
            // ScanNow is cleared on every target of scanServer and written by the single
            // SaveChanges call below.
            var targets = office365ScanningTargetRepository.GetByServerName(scanServer, context);
            foreach (var target in targets)
            {
                target.ScanNow = false;
            }

            context.SaveChanges();
        }
    }
}
