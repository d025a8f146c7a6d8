/*
 * Scans Intune tenants with grouped credentials and stores what it finds: devices become assets,
 * plus applications, device-to-application mappings and device action results.
 * ScanAndSaveIntuneTenants drives the flow. ScanCredentialGroups picks the first working
 * credential per group and asks the agent for one container per group. SaveScanResult then writes
 * the errors, each container, and finally the scanning target's error text and last-scanned time.
 * Saving a container filters its devices, merges them into the stored container of the same
 * tenant, resolves or builds an asset per device, and bulk-writes rows in batches, reading
 * generated Ids back by IntuneId or AssetUnique before dependent rows are written. RescanAsset
 * sets ScanNow on each enabled target whose credential names the device's tenant.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Intune;
using PrineMex.Domain.MsGraph;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Intune;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AzureAd;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using PrineMex.IDL.Intune;
using PrineMex.IBL.Recognition;
using System.Linq;
using System.Text;
using PrineMex.ISA;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Error = PrineMex.Domain.Error;
using ScanningErrorType = Ralvorix.Scanning.ScanningErrorType;

namespace PrineMex.BL.Intune
{
    using System.Reflection;

    public partial class IntuneV2Manager : IIntuneV2Manager
    {
        /// <summary>
        /// Talks to the tenant: it validates each candidate credential and returns one scanned
        /// container for the credential that passed.
        /// </summary>
        private readonly IIntuneV2Agent intuneV2Agent;

        private readonly IIntuneContainerRepository intuneContainerRepository;

        private readonly IIntuneV2ScanningTargetRepository intuneScanningTargetRepository;

        private readonly IIntuneDeviceRepository intuneDeviceRepository;

        private readonly IAssetMacAddressRepository assetMacAddressRepository;

        private readonly IAssetGroupRepository assetGroupRepository;

        private readonly IAssetRepository assetRepository;
        /// <summary>
        /// Runs the raw SQL of this class: the per-server exclusion query, the read and delete of
        /// stored mappings in SanitizeCollectedData, and the AD user lookup by email. These
        /// statements run outside the contexts created by dbContextFactory.
        /// </summary>
        private readonly IDatabase db;

        private readonly IErrorRepository errorRepository;

        private readonly IScanConfig scanConfig;

        private readonly IDateTimeService dateTimeService;

        private readonly IMsCloudServiceHelper msCloudServiceHelper;

        private readonly IAdComputerRepository adComputerRepository;

        private readonly IAzureAdObjectRepository azureAdObjectRepository;

        private readonly IRecognitionManager recognitionManager;

        private readonly IIndirectScanRepository indirectScanRepository;

        private readonly IIntuneApplicationRepository intuneApplicationRepository;

        private readonly IIntuneDeviceActionResultRepository deviceActionResultRepository;

        private readonly IAssetCustomRepository assetCustomRepository;

        private readonly IEchoGroupManager echoGroupManager;

        /// <summary>
        /// Source of short-lived contexts. The scan-error save, the container merge, the container
        /// save and the scanning-target update each create and dispose their own.
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// Resolves every collaborator through GetRequiredService, which throws when a service is
        /// not registered, so a missing registration fails here at construction. Only
        /// dbContextFactory is passed in directly, and it is checked for null.
        /// </summary>
        [System.CLSCompliant(false)]
        public IntuneV2Manager(IServiceProvider serviceProvider, IDbContextFactory dbContextFactory)
        {
            intuneV2Agent = serviceProvider.GetRequiredService<IIntuneV2Agent>();
            intuneContainerRepository = serviceProvider.GetRequiredService<IIntuneContainerRepository>();
            intuneScanningTargetRepository = serviceProvider.GetRequiredService<IIntuneV2ScanningTargetRepository>();
            intuneDeviceRepository = serviceProvider.GetRequiredService<IIntuneDeviceRepository>();
            assetMacAddressRepository = serviceProvider.GetRequiredService<IAssetMacAddressRepository>();
            assetGroupRepository = serviceProvider.GetRequiredService<IAssetGroupRepository>();
            assetRepository = serviceProvider.GetRequiredService<IAssetRepository>();
            db = serviceProvider.GetRequiredService<IDatabase>();
            errorRepository = serviceProvider.GetRequiredService<IErrorRepository>();
            scanConfig = serviceProvider.GetRequiredService<IScanConfig>();
            dateTimeService = serviceProvider.GetRequiredService<IDateTimeService>();
            msCloudServiceHelper = serviceProvider.GetRequiredService<IMsCloudServiceHelper>();
            adComputerRepository = serviceProvider.GetRequiredService<IAdComputerRepository>();
            azureAdObjectRepository = serviceProvider.GetRequiredService<IAzureAdObjectRepository>();
            recognitionManager = serviceProvider.GetRequiredService<IRecognitionManager>();
            indirectScanRepository = serviceProvider.GetRequiredService<IIndirectScanRepository>();
            intuneApplicationRepository = serviceProvider.GetRequiredService<IIntuneApplicationRepository>();
            deviceActionResultRepository = serviceProvider.GetRequiredService<IIntuneDeviceActionResultRepository>();
            assetCustomRepository = serviceProvider.GetRequiredService<IAssetCustomRepository>();
            echoGroupManager = serviceProvider.GetRequiredService<IEchoGroupManager>();
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Read once when the type is initialised. LogTrace returns early whenever this is false,
        /// so later changes to the IntuneV2 log level are not seen. Messages sent through LogTrace
        /// at Warn_2 are also dropped when trace logging was off at start.
        /// </summary>
        private static readonly bool TraceIsEnabled = Logger.ShouldBeLogged(LogSection.IntuneV2, LogLevel.Trace_1);
        /// <summary>
        /// Public properties of IntuneDevice, gathered once. UpdateIntuneDevice walks this array to
        /// copy a scanned device onto its stored counterpart.
        /// </summary>
        private static readonly PropertyInfo[] IntuneDevicePropertyInfos = new IntuneDevice().GetType().GetProperties();

        /// <inheritdoc />
        public void ScanAndSaveIntuneTenants(List<SystemCredential> credentials, IntuneV2ScanningTarget target)
        {
            // Grouping by Name makes each distinct credential name one attempt; within a group the
            // credentials are alternatives that FindValidCredential tries in order. The
            // existing-id set is read after scanning and before saving, so it reflects the
            // database as it was before this run's devices are written.
            LogTrace("Scanning Intune Tenants");

            // Group credentials list by 'Name' of credentials
            List<List<SystemCredential>> credentialGroups = credentials.GroupBy(x => x.Name).Select(g => g.ToList()).ToList();

            LogTrace($"groupedByCredential {credentialGroups.Count}");

            // Every credential group is scanned; each working group adds its container to the result.
            IntuneV2ScanResult result = ScanCredentialGroups(credentialGroups, target);

            // Collect existing MsIntuneDevices to see which devices we should fully scan when syncing a devices to an Asset.
            LogTrace($"Scanning Intune Tenants from {credentialGroups.Count} credential groups checked");
            // When AlwaysIncludeAllIntuneRecords is set this set is empty. That causes no loss,
            // because ResolveExistingAsset consults the set only when the same flag is false.
            HashSet<string> existingIntuneDeviceIds = GetExistingIntuneDeviceIds(target.AlwaysIncludeAllIntuneRecords);

            // Save results.
            SaveScanResult(result, target.Id, existingIntuneDeviceIds, target.AlwaysIncludeAllIntuneRecords);
        }

        /// <summary>
        /// Builds the scan result without touching the database. Each error is recorded twice: once
        /// as an Error for the error table and once as plain text for the scanning target's
        /// ErrorText. A group that throws during credential conversion, validation or scanning
        /// loses only its own container; the loop continues with the next group.
        /// </summary>
        internal IntuneV2ScanResult ScanCredentialGroups(List<List<SystemCredential>> credentialGroups, IntuneV2ScanningTarget scanningTarget)
        {
            IntuneV2ScanResult result = new IntuneV2ScanResult();

            // With no credentials at all, the result holds one error naming the target and no
            // containers. Saving later then only records the error and the last-scanned time.
            if (!credentialGroups.Any())
            {
                string noCredentialsError = ErrorMessages.NoCredentialsFoundForIntuneScanningTarget + scanningTarget.Name + ".";
                result.Errors.Add(new Error(ScanningErrorType.IntuneEntraIdServiceClientApp, noCredentialsError, scanConfig.ThisServer));
                result.ScanningTargetErrors.Add(noCredentialsError);
                LogTrace(noCredentialsError);

                return result;
            }

            foreach (List<SystemCredential> credentials in credentialGroups)
            {
                // GroupBy yields only non-empty groups, so First() always has an element here.
                LogTrace($"Credential found for current scanning target: {credentials.First().Username}.");

                try
                {
                    // Example: if a group's first credential reports ErrorCredentialIsInvalid,
                    // FindValidCredential adds the invalid-credential error and returns null. The
                    // lines below then add a second error that names the group's first username.
                    MsGraphCredential passedCredential = FindValidCredential(credentials, result);
                    if (passedCredential == null)
                    {
                        string noValidCredentialsError = ErrorMessages.NoValidCredentialsFoundForScanningTarget + credentials.First().Username + ".";
                        result.Errors.Add(new Error(ScanningErrorType.IntuneEntraIdServiceClientApp, noValidCredentialsError, scanConfig.ThisServer));
                        result.ScanningTargetErrors.Add(noValidCredentialsError);
                        LogTrace(noValidCredentialsError, null, LogLevel.Warn_2);

                        continue;
                    }

                    // One container is added per group with a working credential. If
                    // ScanIntuneContainer throws, the catch below records its message instead.
                    result.Containers.Add(intuneV2Agent.ScanIntuneContainer(passedCredential));
                }
                catch (Exception e)
                {
                    // Only the top-level message is kept here, whereas the save path records the
                    // innermost exception message.
                    string errorMessage = e.Message;
                    result.Errors.Add(new Error(ScanningErrorType.IntuneEntraIdServiceClientApp, errorMessage, scanConfig.ThisServer));
                    result.ScanningTargetErrors.Add(errorMessage);
                    LogTrace(errorMessage, null, LogLevel.Warn_2);
                }
            }

            return result;
        }

        /// <inheritdoc />
        public HashSet<string> GetExistingIntuneDeviceIds(bool alwaysIncludeAllIntuneRecords)
        {
            if (alwaysIncludeAllIntuneRecords)
            {
                // No need to fetch existing devices; we always perform a full scan.
                return new HashSet<string>();
            }
            // Reads every stored device, not only one tenant's, without tracking, since only
            // IntuneId is needed. ResolveExistingAsset later uses the set to keep a device that
            // lacks a MAC or serial number if an earlier scan already stored it.
            using (IDbContext context = dbContextFactory.Create())
            {
                return intuneDeviceRepository.GetAllAsNoTracking(context).Select(x => x.IntuneId).ToHashSet();
            }
        }

        /// <summary>
        /// Tries the group's credentials in list order and returns the first one the agent accepts.
        /// An explicit ErrorCredentialIsInvalid ends the search for the whole group, so later
        /// credentials in that group are not tried. Any other non-success result moves on to the
        /// next credential. Returns null when nothing succeeded. The result argument may be null,
        /// in which case no errors are recorded.
        /// </summary>
        internal MsGraphCredential FindValidCredential(List<SystemCredential> systemCredentialsGroup, IntuneV2ScanResult result)
        {
            foreach (SystemCredential systemCredential in systemCredentialsGroup)
            {
                LogTrace($"Current credential for scanning target: {systemCredential.Name}.");

                // Conversion happens per credential inside the loop. An exception from it
                // propagates to ScanCredentialGroups and ends this group's attempt.
                var credential = msCloudServiceHelper.SystemCredentialToMsGraphCredential(systemCredential, LogSection.IntuneV2);
                var credentialCheckResult = intuneV2Agent.IsValidCredential(credential);

                if (credentialCheckResult == CredentialCheckResult.ErrorCredentialIsInvalid)
                {
                    result?.Errors.Add(new Error(ScanningErrorType.IntuneEntraIdServiceClientApp, ErrorMessages.InvalidScanningTargetCredential, scanConfig.ThisServer));
                    result?.ScanningTargetErrors.Add(ErrorMessages.InvalidScanningTargetCredential);
                    LogTrace(ErrorMessages.InvalidScanningTargetCredential);
                    break;
                }

                if (credentialCheckResult == CredentialCheckResult.Success)
                {
                    LogTrace($"Working credential for current scanning target: {systemCredential.Name}.");

                    return credential;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs three steps in a fixed order. The scanning-target update comes last so that its
        /// ErrorText also includes the messages SaveIntuneScanResult appends when a container fails
        /// to save. Those container failures go only to ScanningTargetErrors, not to Errors, which
        /// were already written.
        /// </summary>
        internal void SaveScanResult(IntuneV2ScanResult scanResult, int scanningTargetId, HashSet<string> existingIntuneDeviceIds, bool alwaysIncludeAllIntuneRecords)
        {
            // Always save the scanresults we have so far.

            // Save the errors first, in case a bug prevents the containers-results from being saved (which is unlikely).
            SaveErrors(scanResult);

            SaveIntuneScanResult(scanResult, existingIntuneDeviceIds, alwaysIncludeAllIntuneRecords);
            SaveLastScannedAndErrorTextInScanningTarget(scanResult, scanningTargetId);
        }
        /// <summary>
        /// Skips opening a context when there is nothing to write. Otherwise all collected Error
        /// objects go through one AddOrUpdateAndSave call.
        /// </summary>
        private void SaveErrors(IntuneV2ScanResult scanresult)
        {
            if (!scanresult.Errors.Any())
            {
                LogTrace("No errors were found in the scan result.");
                return;
            }

            LogTrace("Saving errors in scan result...");

            // Save 'normal' errors
            using (IDbContext context = dbContextFactory.Create())
            {
                errorRepository.AddOrUpdateAndSave(scanresult.Errors, context);
            }
        }
        /// <summary>
        /// Saves each container on its own. If one throws, the message is logged and appended to
        /// ScanningTargetErrors, and the loop goes on, so the other tenants are still stored.
        /// </summary>
        private void SaveIntuneScanResult(IntuneV2ScanResult scanResult, HashSet<string> existingIntuneDeviceIds, bool alwaysIncludeAllRecords)
        {
            foreach (var container in scanResult.Containers)
            {
                try
                {
                    LogTrace($"Handling Intune container with id {container.Id}.");
                    SaveIntuneContainerAndItsDevices(container, existingIntuneDeviceIds, alwaysIncludeAllRecords);
                }
                catch (Exception e)
                {
                    LogTrace("Error while saving IntuneContainer: " + e.GetInnermostExceptionMessage(string.Empty), e, LogLevel.Warn_2);
                    scanResult.ScanningTargetErrors.Add("Error while saving IntuneContainer: " + e.GetInnermostExceptionMessage(string.Empty));
                }
            }
        }

        /// <inheritdoc />
        public void SaveIntuneContainerAndItsDevices(IntuneContainer intuneContainer, HashSet<string> existingIntuneIds, bool alwaysIncludeAllRecords)
        {
            // Pipeline for one tenant. FilterIntuneDevices first trims the scanned list, so the
            // merge treats filtered-out devices as gone and removes them from the database. The
            // merge and any container creation use their own context, which is disposed before the
            // context below opens. After assets are resolved, only devices with an AssetId greater
            // than zero are kept and written.
            try
            {
                // Database time is used for every timestamp of this save, so all rows of one
                // container share one value.
                DateTime now = dateTimeService.GetDatabaseDateTime();

                FilterIntuneDevices(intuneContainer);

                var existingIntuneContainer = GetIntuneContainerWithUpdatedData(intuneContainer);

                // Collects the asset Ids touched by this container. ProcessContainerDevices fills
                // it, checking Contains before each Add to avoid repeats, and
                // AddAssetsToDefaultGroup receives it at the end.
                var scannedAssets = new ConcurrentBag<int>();

                using IDbContext context = dbContextFactory.Create();
                LogTrace($"Sorting {existingIntuneContainer.IntuneDevices.Count} IntuneDevices.");
                // Inside this call, a non-flagged device gets its AssetId only from an asset that
                // has a nonzero Id, while flagged devices keep the AssetId they had. The AssetId >
                // 0 filter on the next line relies on this.
                ProcessContainerDevices(existingIntuneContainer, now, scannedAssets, context, existingIntuneIds, alwaysIncludeAllRecords);

                // Prepare the IntuneDevices, Applications, DeviceActionResults, and mappings to save
                existingIntuneContainer.IntuneDevices = existingIntuneContainer.IntuneDevices.Where(x => x.AssetId > 0).ToList();
                // Id > 0 marks rows from the stored container, which are updated. Id == 0 marks
                // devices appended during the merge or belonging to a new container, which are
                // inserted.
                var existingIntuneDevices = existingIntuneContainer.IntuneDevices?.Where(x => x.Id > 0).ToList();
                var newIntuneDevices = existingIntuneContainer.IntuneDevices?.Where(x => x.Id == 0).ToList();

                // Flattens every device's applications and keeps the first object per IntuneId, so
                // each application is inserted or updated once even when many devices report it.
                // The ??= guard matters only when IntuneDevices is null.
                List<IntuneApplication> applications = existingIntuneContainer.IntuneDevices?.SelectMany(static ime => ime.IntuneApplications).GroupBy(x => x.IntuneId).Select(static imags => imags.First()).ToList();
                applications ??= new List<IntuneApplication>();
                // Id zero here means FillIntuneApplicationIdentifiers found no stored application
                // with that IntuneId.
                List<IntuneApplication> newApplications = applications.Where(x => x.Id == 0).ToList();
                List<IntuneApplication> existingApplications = applications.Where(x => x.Id > 0).ToList();

                // Order matters. Devices must be inserted before mappings and action results,
                // because the insert reads back the generated device Ids and copies them into
                // DeviceActionResult.IntuneDeviceId. Applications must be inserted before
                // mappings, because AddNewApplications writes their Ids back onto every device's
                // application entries.
                UpdateData(existingIntuneDevices, context);
                InsertNewIntuneDeviceAndTheirDeviceActionResults(newIntuneDevices, context);
                UpdateApplications(existingApplications, context);
                AddNewApplications(newApplications, existingIntuneContainer, context);
                AddIntuneDeviceApplicationMappings(existingIntuneContainer, context);
                UpdateDeviceActionResults(existingIntuneContainer, context);
                InsertNewDeviceActionResults(existingIntuneContainer, context);

                // Add new Assets to the 'Default' (all) groups so its visible also for users with limited Asset Group access
                LogTrace("Start adding new assets to default group.");

                // Receives every asset Id gathered in scannedAssets, whether the asset was updated
                // or newly inserted.
                assetGroupRepository.AddAssetsToDefaultGroup(scannedAssets, context);
            }
            catch (Exception exception)
            {
                // Logged through Logger directly, so this warning is written even when
                // TraceIsEnabled is false. The rethrow lets SaveIntuneScanResult record the
                // message against the scanning target.
                Logger.LogSection(LogSection.IntuneV2, LogLevel.Warn_2, exception, "Error while inserting the IntuneContainer: " + exception.GetInnermostExceptionMessage(string.Empty), LoggingType.IntuneV2);

                throw;
            }
        }

        /// <summary>
        /// Produces one (device Id, application Id) pair per application entry of every kept
        /// device, relying on both Ids having been filled by the earlier insert steps. Example:
        /// device 7 reporting applications 3 and 9 yields (7, 3) and (7, 9). The repository call is
        /// skipped when no device has any application.
        /// </summary>
        private void AddIntuneDeviceApplicationMappings(IntuneContainer intuneContainer, IDbContext context)
        {
            try
            {
                LogTrace($"Start adding mappings from intune devices to applications. Total intune devices count {intuneContainer?.IntuneDevices?.Count}");

                if(intuneContainer?.IntuneDevices == null)
                {
                    return;
                }

                var mappings = intuneContainer.IntuneDevices.SelectMany(device => device.IntuneApplications, (device, application) => new Tuple<int, int>(device.Id, application.Id)).ToList();

                if (mappings.Any())
                {
                    intuneDeviceRepository.AddOrUpdateIntuneDeviceApplicationMappings(mappings, context);
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error adding mappings from intune devices to applications in IntuneV2Manager.AddIntuneDeviceApplicationMappings", ex, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Selects action results without an Id across every device in the container. The query is
        /// deferred, so the Any, Count and Chunk calls each enumerate the device list again. Writes
        /// go in batches of 100; a throw is logged and rethrown to the container save.
        /// </summary>
        private void InsertNewDeviceActionResults(IntuneContainer intuneContainer, IDbContext context)
        {
            try
            {
                // The null-conditional Count comparison is false for a null list, so such devices
                // are skipped instead of failing in SelectMany.
                var deviceActionResultsToInsert = intuneContainer?.IntuneDevices?
                    .Where(x => x?.DeviceActionResults?.Count > 0)
                    .SelectMany(x => x.DeviceActionResults)
                    .Where(x => x.Id == 0);

                if (deviceActionResultsToInsert == null || !deviceActionResultsToInsert.Any())
                {
                    return;
                }

                LogTrace($"Start inserting {deviceActionResultsToInsert.Count()} new device action results.");

                foreach (var batch in Utils.Chunk(deviceActionResultsToInsert, 100))
                {
                    deviceActionResultRepository.BulkInsertAndSave(batch, context);
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.InsertNewDeviceActionResults", ex, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Counterpart of InsertNewDeviceActionResults for results that already carry an Id, such
        /// as those loaded by GetActionResults during the merge. Batches of 100 go through
        /// BulkUpdateAndSave.
        /// </summary>
        private void UpdateDeviceActionResults(IntuneContainer intuneContainer, IDbContext context)
        {
            try
            {
                var deviceActionResultsToUpdate = intuneContainer?.IntuneDevices?
                    .Where(x => x?.DeviceActionResults?.Count > 0)
                    .SelectMany(x => x.DeviceActionResults)
                    .Where(x => x.Id > 0);

                if (deviceActionResultsToUpdate == null || !deviceActionResultsToUpdate.Any())
                {
                    return;
                }

                LogTrace($"Start updating {deviceActionResultsToUpdate.Count()} device action results.");

                foreach (var batch in Utils.Chunk(deviceActionResultsToUpdate, 100))
                {
                    deviceActionResultRepository.BulkUpdateAndSave(batch, context);
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.UpdateDeviceActionResults", ex, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Inserts new devices in batches of 100, then reads each batch back by IntuneId to learn
        /// the generated Ids that mappings and action results need. Example: 250 new devices become
        /// batches of 100, 100 and 50, each followed by one lookup. ToDictionary throws if the
        /// lookup returns two rows with one IntuneId; that exception is logged and rethrown. A
        /// device missing from the lookup keeps Id 0.
        /// </summary>
        private void InsertNewIntuneDeviceAndTheirDeviceActionResults(List<IntuneDevice> intuneDevices, IDbContext context)
        {
            try
            {
                // Null arrives when the container's device list was null. An empty list simply
                // runs no batches.
                if (intuneDevices == null)
                {
                    return;
                }

                LogTrace($"Start BulkInsert IntuneDevice. Total count {intuneDevices.Count}");
                foreach (var batchIntuneDevices in Utils.Chunk(intuneDevices, 100))
                {
                    // Materialised so that the same objects are inserted, searched by IntuneId and
                    // then given their Ids.
                    var batchIntuneDevicesList = batchIntuneDevices.ToList();
                    intuneDeviceRepository.BulkInsertAndSave(batchIntuneDevicesList, context);

                    var batchIntuneIds = batchIntuneDevicesList.Select(x => x.IntuneId).ToList();

                    var insertedDeviceIdsByIntuneId = intuneDeviceRepository.FindByAsNoTracking(x => batchIntuneIds.Contains(x.IntuneId), context).ToDictionary(x => x.IntuneId);

                    foreach (var intuneDevice in batchIntuneDevicesList)
                    {
                        if(insertedDeviceIdsByIntuneId.TryGetValue(intuneDevice.IntuneId, out var insertedIntuneDevice))
                        {
                            // Overwrite the Id for intuneDevice with what we've got from the DB.
                            intuneDevice.Id = insertedIntuneDevice.Id;

                            // Assign the right IntuneDeviceId on all DeviceActionResult objects.
                            intuneDevice.DeviceActionResults?.ForEach(dar => dar.IntuneDeviceId = insertedIntuneDevice.Id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.InsertNewIntuneDeviceAndTheirDeviceActionResults", ex, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Bulk-updates devices that already have a row, 100 per call. They carry the values
        /// UpdateIntuneDevice copied from the scan.
        /// </summary>
        private void UpdateData(List<IntuneDevice> existing, IDbContext context)
        {
            try
            {
                if (existing == null)
                {
                    return;
                }

                LogTrace($"Start BulkUpdate IntuneDevices. Total count {existing.Count}");
                foreach (var intuneDevices in Utils.Chunk(existing, 100))
                {
                    intuneDeviceRepository.BulkUpdateAndSave(intuneDevices, context);
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.UpdateData", ex, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Inserts the deduplicated new applications in batches of 100 and builds an IntuneId-to-Id
        /// map from a read-back after each batch. Ids are written only in the final pass, which
        /// walks every device's application entries. That way both the inserted objects and any
        /// other entries with the same IntuneId receive the Id. An entry whose IntuneId was not
        /// found keeps Id 0.
        /// </summary>
        private void AddNewApplications(List<IntuneApplication> intuneApplications, IntuneContainer intuneContainer, IDbContext context)
        {
            try
            {
                if (intuneApplications == null)
                {
                    return;
                }

                LogTrace($"Start BulkInsert Add new applications. Total count {intuneApplications.Count}");

                // Spans all batches, so the final pass needs only one map.
                var insertedAppIds = new Dictionary<string, int>();

                foreach (var intuneApplication in Utils.Chunk(intuneApplications, 100))
                {
                    var intuneApplicationsList = intuneApplication.ToList();
                    intuneApplicationRepository.BulkInsertAndSave(intuneApplicationsList, context);

                    var intuneIds = intuneApplicationsList.Select(x => x.IntuneId).ToList();

                    var insertedAppIdByIntuneId = intuneApplicationRepository.FindByAsNoTracking(x => intuneIds.Contains(x.IntuneId), context).ToDictionary(x => x.IntuneId);

                    foreach (var app in intuneApplicationsList)
                    {
                        if (insertedAppIdByIntuneId.TryGetValue(app.IntuneId, out var inserted))
                        {
                            insertedAppIds[app.IntuneId] = inserted.Id;
                        }
                    }
                }

                // Link inserted applications to the right device
                foreach (var deviceApplication in intuneContainer.IntuneDevices.SelectMany(x => x.IntuneApplications))
                {
                    if (insertedAppIds.TryGetValue(deviceApplication.IntuneId, out var appId))
                    {
                        deviceApplication.Id = appId;
                    }
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.AddNewApplications", ex, LogLevel.Warn_2);
                throw;
            }
        }

        /// <summary>
        /// Rewrites stored applications, 100 per call. These are the first object per IntuneId
        /// chosen in SaveIntuneContainerAndItsDevices, carrying the Id copied from the stored
        /// application.
        /// </summary>
        private void UpdateApplications(List<IntuneApplication> existing, IDbContext context)
        {
            try
            {
                if (existing == null)
                {
                    return;
                }

                LogTrace($"Start BulkUpdateAndSave IntuneApplications. Total count {existing.Count}");

                foreach (var batchExisting in Utils.Chunk(existing, 100))
                {
                    intuneApplicationRepository.BulkUpdateAndSave(batchExisting, context);
                }
            }
            catch (Exception exception)
            {
                LogTrace($"Error in IntuneV2Manager.UpdateApplications.", exception, LogLevel.Warn_2);

                throw;
            }
        }

        /// <summary>
        /// Returns the container whose device list the rest of the save works on. If a container
        /// with the same TenantId is stored, the scan is merged into it and the stored object is
        /// returned. Otherwise a new row holding only AppId, IntuneAccount and TenantId is saved,
        /// and its Id is copied onto the scanned container and its devices. In both cases,
        /// application entries get the Id of the stored application with the same IntuneId.
        /// </summary>
        private IntuneContainer GetIntuneContainerWithUpdatedData(IntuneContainer intuneContainer)
        {
            using IDbContext context = dbContextFactory.Create();

            IntuneContainer existing = intuneContainerRepository.GetByTenantId(intuneContainer.TenantId, context, true);

            // Loads every stored application across all tenants once per container, keyed by
            // IntuneId and keeping the first row for repeated ids.
            var existingApplication = intuneApplicationRepository.GetAllAsNoTracking(context).GroupBy(x => x.IntuneId).Select(x => x.First()).ToDictionary(x => x.IntuneId, x => x);

            if (existing != null)
            {
                MerginContainer(existing, intuneContainer, context);
            }
            else
            {
                existing = intuneContainer;

                var container = new IntuneContainer()
                {
                    AppId = existing.AppId,
                    IntuneAccount = existing.IntuneAccount,
                    TenantId = existing.TenantId,
                };

                // Only the three header fields are saved here. The scanned devices are inserted
                // later by InsertNewIntuneDeviceAndTheirDeviceActionResults.
                intuneContainerRepository.AddAndSave(container, context);

                existing.Id = container.Id;
                // Without this, the new devices would be inserted with no link to the container
                // row just created.
                existing.IntuneDevices.ForEach(x => x.IntuneContainerId = existing.Id);
            }

            FillIntuneApplicationIdentifiers(existingApplication, existing);

            return existing;
        }

        /// <summary>
        /// Copies stored application Ids onto device entries by IntuneId. Entries with a null
        /// IntuneId or no stored match keep their current Id. Example: an entry with IntuneId X,
        /// stored as application 42, gets Id 42 and is then updated rather than inserted.
        /// </summary>
        private static void FillIntuneApplicationIdentifiers(Dictionary<string, IntuneApplication> existingApplication, IntuneContainer existingIntuneContainer)
        {
            foreach (var deviceApp in existingIntuneContainer.IntuneDevices.SelectMany(x => x.IntuneApplications).Where(x => x.IntuneId != null))
            {
                if (existingApplication.TryGetValue(deviceApp.IntuneId, out var intuneApp))
                {
                    deviceApp.Id = intuneApp.Id;
                }
            }
        }

        /// <summary>
        /// Merges the scanned devices into the stored container by IntuneId. Stored devices keep
        /// their Id, container, applications and asset link, and take the scanned values for
        /// everything else; unmatched scanned devices are appended as new. Afterwards, stored
        /// devices missing from the scan are deleted, and stale device-to-application mapping rows
        /// are removed.
        /// </summary>
        private void MerginContainer(IntuneContainer existing, IntuneContainer incoming, IDbContext context)
        {
            LogTrace($"{existing.IntuneDevices.Count} current devices will be mapped to new devices");

            // The first stored device per IntuneId wins. Stored devices with a null IntuneId are
            // left out and so never match a scanned device.
            var existingDevices = existing.IntuneDevices.Where(x => x.IntuneId != null)
                .GroupBy(x => x.IntuneId)
                .ToDictionary(x => x.Key, x => x.First());

            // The set holds the kept device objects, so the RemoveAll below can drop the others
            // from the in-memory list. Their database rows are not deleted here.
            HashSet<IntuneDevice> uniqueExistingDevices = new HashSet<IntuneDevice>(existingDevices.Values);

            // Keep one existing device per IntuneId; duplicates and devices without an IntuneId are dropped from the list
            existing.IntuneDevices.RemoveAll(x => !uniqueExistingDevices.Contains(x));

            var newDevicesCount = 0;

            // New Devices to the existing intune container
            foreach (var incomingDevice in incoming.IntuneDevices)
            {
                // When no stored device has this IntuneId, existingIntuneDevice stays null and the
                // scanned device is added as new.
                existingDevices.TryGetValue(incomingDevice.IntuneId, out var existingIntuneDevice);

                if (existingIntuneDevice == null)
                {
                    AddNewIntuneDeviceToIntuneContainer(existing, incomingDevice);
                    newDevicesCount++;
                }
                else
                {
                    UpdateIntuneDevice(existingIntuneDevice, incomingDevice, context);
                }
            }

            if (newDevicesCount > 0)
            {
                LogTrace($"{newDevicesCount} new devices found");
            }

            // Runs after the additions, so newly appended devices find themselves in the scanned
            // list and are never removed.
            RemoveDevicesNoLongerInIntune(existing, incoming, context);

            SanitizeCollectedData(existing);
        }

        private void SanitizeCollectedData(IntuneContainer intuneContainer)
        {
            // Reads every stored device-to-application mapping in the table, not only this
            // container's. Only rows of this container's devices whose (device IntuneId,
            // application IntuneId) pair is not in the current device list are deleted below.
            var storedMappings = DataTableListExtensions.DataTableToListAndKeepNullValue<DataRowRecord>(db.ExecuteDataset(
                "SELECT m.Id, d.IntuneId AS IntuneDeviceId, a.IntuneId AS IntuneApplicationId " +
                "FROM tblIntuneDeviceApplications m " +
                "INNER JOIN tblIntuneDevices d ON d.Id = m.IntuneDeviceId " +
                "INNER JOIN tblIntuneApplications a ON a.Id = m.IntuneApplicationId"));

            // Pairs are built from the merged in-memory list. Example: a stored row links device D
            // to application B, but D's entry in the list holds only application A. The row for
            // (D, B) is then selected for deletion, while rows of devices outside this container
            // are left alone.
            var deviceApplicationPairs = intuneContainer.IntuneDevices.SelectMany(device => device.IntuneApplications, (device, application) => new Tuple<string, string>(device.IntuneId, application.IntuneId)).ToList();
            var keyPairs = new HashSet<(string, string)>(deviceApplicationPairs.Select(x => (x.Item1, x.Item2)));
            var containerDeviceIds = new HashSet<string>(intuneContainer.IntuneDevices.Select(x => x.IntuneId));

            var staleMappingIds = storedMappings.Where(x => containerDeviceIds.Contains(x.IntuneDeviceId) && !keyPairs.Contains((x.IntuneDeviceId, x.IntuneApplicationId))).Select(x => x.Id).ToList();

            // Ids are deleted 200 per statement, written as a comma-separated list of integers.
            foreach (var batch in Utils.Chunk(staleMappingIds, 200))
            {
                db.ExecuteNonQuery("DELETE FROM tblIntuneDeviceApplications WHERE Id IN (" + string.Join(",", batch) + ")");
            }
        }

        /// <summary>
        /// Links a scanned device to the stored container. It is inserted later along with the
        /// other devices whose Id is 0.
        /// </summary>
        private static void AddNewIntuneDeviceToIntuneContainer(IntuneContainer intuneContainer, IntuneDevice intuneDevice)
        {
            intuneDevice.IntuneContainerId = intuneContainer.Id;
            intuneContainer.IntuneDevices.Add(intuneDevice);
        }

        /// <summary>
        /// Deletes by Id each device in the merged list whose IntuneId is absent from the scanned
        /// list, and drops it from the list. Because the scanned list was already filtered, devices
        /// excluded by FilterIntuneDevices are removed here too. Exists runs once per stored
        /// device, so the cost grows with the product of the two list sizes.
        /// </summary>
        private void RemoveDevicesNoLongerInIntune(IntuneContainer existing, IntuneContainer incoming, IDbContext context)
        {
            var removedDevices = existing.IntuneDevices.Where(x => !incoming.IntuneDevices.Exists(y => y.IntuneId == x.IntuneId)).ToList();

            if (removedDevices.Count > 0)
            {
                LogTrace($"Removing {removedDevices.Count} IntuneDevices that no longer exist in Intune.");

                foreach (var removedDevice in removedDevices)
                {
                    intuneDeviceRepository.RemoveBy(x => x.Id == removedDevice.Id, context);
                    existing.IntuneDevices.RemoveAll(x => x.Id == removedDevice.Id);
                }
            }
        }

        /// <summary>
        /// Copies every public IntuneDevice property from the scanned device, null values included,
        /// except Id, IntuneContainerId, IntuneApplications and AssetId, which keep their stored
        /// values. DeviceActionResults are merged instead: a stored result is replaced when the
        /// scan reports the same ActionName, and other stored results are kept. Example: stored
        /// Wipe and Sync with scanned Sync gives stored Wipe plus scanned Sync. If the scan reports
        /// none, the list becomes empty.
        /// </summary>
        private void UpdateIntuneDevice(IntuneDevice existingIntuneDevice, IntuneDevice incomingDevice, IDbContext context)
        {
            foreach (PropertyInfo property in IntuneDevicePropertyInfos)
            {
                if (string.Equals(property.Name, nameof(IntuneDevice.Id), StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(property.Name, nameof(IntuneDevice.IntuneContainerId), StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(property.Name, nameof(IntuneDevice.IntuneApplications), StringComparison.InvariantCultureIgnoreCase)
                    || string.Equals(property.Name, nameof(IntuneDevice.AssetId), StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                if (string.Equals(property.Name, nameof(IntuneDevice.DeviceActionResults), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Queried once for each stored device that is updated, so a container with
                    // many stored devices issues one query per device.
                    var existingActionResults = intuneDeviceRepository.GetActionResults(existingIntuneDevice.Id, context);

                    var actionResults = new List<DeviceActionResult>();

                    if (incomingDevice.DeviceActionResults?.Count > 0)
                    {
                        actionResults = existingActionResults
                            .Where(x => incomingDevice.DeviceActionResults.All(y => y.ActionName != x.ActionName))
                            .ToList();

                        // Scanned results take the stored device's Id, so rows inserted from them
                        // link to that device.
                        incomingDevice.DeviceActionResults.ForEach(x => x.IntuneDeviceId = existingIntuneDevice.Id);
                        actionResults.AddRange(incomingDevice.DeviceActionResults.Where(x => actionResults.All(y => y.ActionName != x.ActionName)));
                    }

                    existingIntuneDevice.DeviceActionResults = actionResults;
                    continue;
                }

                property.SetValue(existingIntuneDevice, property.GetValue(incomingDevice));
            }
        }

        /// <summary>
        /// Updates the scanning target after every save attempt. ErrorText becomes the target
        /// errors joined by newlines, or an empty string when there were none. LastScanned gets
        /// database time and ScanNow is cleared. Nothing happens if no target with this id exists.
        /// </summary>
        private void SaveLastScannedAndErrorTextInScanningTarget(IntuneV2ScanResult result, int scanningTargetId)
        {
            LogTrace($"scanningTargetId {scanningTargetId}.");

            using IDbContext context = dbContextFactory.Create();

            var scanningTarget = intuneScanningTargetRepository.GetByTargetId(scanningTargetId, context);

            if (scanningTarget != null)
            {
                scanningTarget.ErrorText = string.Join(Environment.NewLine, result.ScanningTargetErrors);
                scanningTarget.LastScanned = dateTimeService.GetDatabaseDateTime();
                scanningTarget.ScanNow = false;

                intuneScanningTargetRepository.UpdateAndSave(scanningTarget, context);
            }
        }

        /// <summary>
        /// Forwards to the IntuneV2 log section at the given level, Trace_1 by default, but only
        /// when TraceIsEnabled was true at type initialisation.
        /// </summary>
        private static void LogTrace(string message, Exception exception = null, LogLevel logLevel = LogLevel.Trace_1)
        {
            if (!TraceIsEnabled)
            {
                return;
            }

            Logger.LogSection(LogSection.IntuneV2, logLevel, exception, message, LoggingType.IntuneV2);
        }

        /// <summary>
        /// True when the exclusion data returns a non-null entry for the device's numeric asset
        /// type, as computed by GetAssetType from the device's OS and model.
        /// </summary>
        private bool ApplyExcludedAssetRules(IntuneDevice intuneDevice)
        {
            return scanConfig.TsysAssetTypeExclude.GetData((int)GetAssetType(intuneDevice.OperatingSystem, intuneDevice.Model)) != null;
        }

        /// <summary>
        /// Narrows the scanned device list in three passes, each replacing
        /// intuneContainer.IntuneDevices: a feature-toggle pass, the configured asset-type
        /// exclusions, then per-server rules from tsysIntuneScanExclusions. Except returns distinct
        /// elements, so each pass also collapses devices that compare equal.
        /// </summary>
        private void FilterIntuneDevices(IntuneContainer intuneContainer)
        {
            // Filter only L++ exclusive itnuneDevices 
            if (!Ralvorix.FeatureToggles.FeatureTogglesProvider.IsIncludeAllIntuneDataEnabled)
            {
                // With the toggle off, every device whose IsDalteLorExclusive flag is false is
                // removed, leaving only flagged devices.
                var excludedIntuneDevices = intuneContainer.IntuneDevices.Where(x => !x.IsDalteLorExclusive).ToList();

                LogTrace($"Found {excludedIntuneDevices.Count} IntuneDevices. Mode mobile devices with MDM set up only. Total IntuneDevices {intuneContainer.IntuneDevices.Count}");

                intuneContainer.IntuneDevices = intuneContainer.IntuneDevices.Except(excludedIntuneDevices).ToList();
            }

            if (scanConfig.TsysAssetTypeExclude is not null)
            {
                var excludedIntuneDevices = intuneContainer.IntuneDevices.Where(ApplyExcludedAssetRules).ToList();

                LogTrace($"Found {excludedIntuneDevices.Count} IntuneDevices that are excluded based excluded asset types filter. Total IntuneDevices {intuneContainer.IntuneDevices.Count}");

                intuneContainer.IntuneDevices = intuneContainer.IntuneDevices.Except(excludedIntuneDevices).ToList();
            }

            // Rules apply only to this scan server. An OSName row matches devices whose
            // OperatingSystem equals SearchString, ignoring case. An AssetType row matches when
            // SearchString parses as an integer equal to GetAssetType's result. Blank rows, other
            // DataType values and non-numeric AssetType strings are ignored.
            var excludedOsTypesAndAssetTypes = db.ExecuteDataset(
                "SELECT DataType, SearchString FROM tsysIntuneScanExclusions WHERE ScanServer = @ScanServer",
                db.NewDBParameter("@ScanServer", scanConfig.ThisServer));

            if (excludedOsTypesAndAssetTypes != null && excludedOsTypesAndAssetTypes.Rows.Count > 0)
            {
                var finalExcludedIntuneDevices = new List<IntuneDevice>();

                foreach (DataRow item in excludedOsTypesAndAssetTypes.Rows)
                {
                    var dataType = item["DataType"]?.ToString();
                    var filterValue = item["SearchString"]?.ToString();

                    if(string.IsNullOrWhiteSpace(dataType) || string.IsNullOrWhiteSpace(filterValue))
                    {
                        continue;
                    }

                    if(dataType.Equals("OSName", StringComparison.OrdinalIgnoreCase))
                    {
                        var excludedIntuneDevices = intuneContainer.IntuneDevices.Where(x => filterValue.Equals(x.OperatingSystem, StringComparison.OrdinalIgnoreCase)).ToList();
                        finalExcludedIntuneDevices.AddRange(excludedIntuneDevices);
                    }
                    else if(dataType.Equals("AssetType", StringComparison.OrdinalIgnoreCase) && int.TryParse(filterValue, out int assetType))
                    {
                        // While IncludeAllIntuneData is off, GetAssetType maps unsupported types
                        // to Unknown. In that mode, a rule naming the Windows type matches
                        // nothing, and a rule naming Unknown also removes those devices.
                        var excludedIntuneDevices = intuneContainer.IntuneDevices.Where(x => (int)GetAssetType(x.OperatingSystem, x.Model) == assetType).ToList();
                        LogTrace($"Found {excludedIntuneDevices.Count} IntuneDevices with asset type {assetType}");
                        finalExcludedIntuneDevices.AddRange(excludedIntuneDevices);
                    }
                }

                // A device matched by several rules is listed only once.
                finalExcludedIntuneDevices = finalExcludedIntuneDevices.Distinct().ToList();

                if (finalExcludedIntuneDevices.Count > 0)
                {
                    LogTrace($"Found {finalExcludedIntuneDevices.Count} IntuneDevices. Filtered using the excluded OS types and tsys_asset_types from database. Total IntuneDevices {intuneContainer.IntuneDevices.Count}");
                    intuneContainer.IntuneDevices = intuneContainer.IntuneDevices.Except(finalExcludedIntuneDevices).ToList();
                }
            }
        }

        /// <summary>
        /// Gives each device not flagged IsDalteLorExclusive an asset. A device that already
        /// carries one has it refreshed from a freshly built asset; any other device goes through
        /// ResolveExistingAsset and is dropped if that returns null. Assets are then stamped,
        /// updated or bulk-inserted, and a final pass records indirect-scan data and collects asset
        /// Ids. Flagged devices skip asset work and only get an indirect-scan record for the
        /// AssetId they already hold.
        /// </summary>
        internal void ProcessContainerDevices(IntuneContainer intuneContainer, DateTime now, ConcurrentBag<int> scannedAssets, IDbContext context, HashSet<string> existingIntuneIds, bool alwaysIncludeAllRecords)
        {
            if (!intuneContainer.IntuneDevices.Any())
            {
                return;
            }

            // Preventing several lookups for the same username from AD by storing the username and domain pairs here.
            var usernameAndDomainByEmail = new ConcurrentDictionary<string, AdUser>(StringComparer.InvariantCultureIgnoreCase);

            try
            {
                // Devices without an email address leave the in-memory list before any asset work,
                // so this save neither updates nor inserts them.
                intuneContainer.IntuneDevices.RemoveAll(x => string.IsNullOrWhiteSpace(x.EmailAddress));

                var totalDevicesCount = 0;
                // Holds the total device count, used only in the progress messages logged every
                // tenth device.
                var chunkCount = intuneContainer.IntuneDevices.Count;
                foreach (var incomingDevice in intuneContainer.IntuneDevices)
                {
                    totalDevicesCount++;
                    if (incomingDevice.IsDalteLorExclusive)
                    {
                        continue;
                    }

                    if (incomingDevice.Asset != null)
                    {
                        if (totalDevicesCount % 10 == 0)
                        {
                            LogTrace($"Update existing MsIntuneDevice and assets {totalDevicesCount}/{chunkCount}");
                        }

                        // The built asset skips the user lookup. UpdateExistingAssetData copies
                        // from it onto the device's current asset: name, type and description
                        // unless locked, plus OS fields, MAC, LastChanged, Memory and Username.
                        UpdateExistingAssetData(now, BuildAssetFromDevice(incomingDevice, now, usernameAndDomainByEmail, false, true), incomingDevice.Asset);
                    }
                    else
                    {
                        if (totalDevicesCount % 10 == 0)
                        {
                            LogTrace($"Create MS Intune device and assets {totalDevicesCount}/{chunkCount}");
                        }

                        // TryParse leaves Guid.Empty when the id is not a Guid, and that value is
                        // passed on as is.
                        Guid.TryParse(incomingDevice.IntuneId, out var incomingIntuneId);
                        Guid.TryParse(incomingDevice.AzureADDeviceId, out var incomingAzureAdObjectGuid);

                        // The factory lets ResolveExistingAsset build the asset with either host
                        // type, with the user lookup included. In this branch incomingDevice.Asset
                        // is always null, so matching starts from the Azure AD lookup.
                        incomingDevice.Asset = ResolveExistingAsset(
                            incomingDevice.Asset,
                            useAzureAdHostType => BuildAssetFromDevice(incomingDevice, now, usernameAndDomainByEmail, useAzureAdHostType, false),
                            context,
                            now,
                            incomingAzureAdObjectGuid,
                            incomingIntuneId,
                            existingIntuneIds,
                            alwaysIncludeAllRecords,
                            incomingDevice);
                    }
                }

                // Devices for which ResolveExistingAsset returned null leave the list here and are
                // not saved.
                intuneContainer.IntuneDevices = intuneContainer.IntuneDevices.Where(x => x.IsDalteLorExclusive || x.Asset != null).ToList();

                // SetScanMetadata runs before both saves, so updated and new assets carry the same
                // timestamps and scan server.
                intuneContainer.IntuneDevices.Where(x => !x.IsDalteLorExclusive && x.Asset != null).ToList().ForEach(x => SetScanMetadata(x.Asset, now));

                // Update existing Assets and their custom data
                SaveOrUpdateAssetCustom(intuneContainer.IntuneDevices.Where(x => !x.IsDalteLorExclusive && x.Asset != null && x.Asset.Id > 0).ToList(), context);

                // Save all new Assets to the database
                BulkSaveOrUpdateAssets(intuneContainer.IntuneDevices.Where(x => !x.IsDalteLorExclusive && x.Asset != null && x.Asset.Id == 0).ToList(), context);

                // Counts devices for progress logging; the message shows index + 1 and is written
                // every tenth device, starting with the first.
                int index = 0;

                foreach (var device in intuneContainer.IntuneDevices)
                {
                    if (index % 10 == 0)
                    {
                        LogTrace($"Saving or updating inidrect scan data and adding assets to scannedAssets {index + 1}/{intuneContainer.IntuneDevices.Count}");
                    }

                    index++;

                    if (device.IsDalteLorExclusive)
                    {
                        // Uses the AssetId the flagged device already holds; no asset object is
                        // involved.
                        indirectScanRepository.AddOrUpdateAndSave(device.AssetId, ScannedBy.MsIntune, context, dateTime: now);

                        // ConcurrentBag has no set semantics, so Contains, a linear search, keeps
                        // the same asset Id from being added twice.
                        if (!scannedAssets.Contains(device.AssetId))
                        {
                            scannedAssets.Add(device.AssetId);
                        }
                    }
                    else
                    {
                        // ID can only be 0 in cases where NIC devices and the accompanying Mac addresses are scanned and saved in scanning engine
                        bool deviceWithIdAlreadySaved = device.Asset != null && device.Asset.Id != 0;

                        if (deviceWithIdAlreadySaved)
                        {
                            // This is the only place a non-flagged device's AssetId is set. It
                            // follows BulkSaveOrUpdateAssets, which reset the AssetId to 0 and
                            // wrote the generated Id onto the asset.
                            device.AssetId = device.Asset.Id;

                            // Passes the asset's MAC, which BuildAssetFromDevice or
                            // UpdateExistingAssetData set from the cleaned WiFi MAC.
                            UpdateRecognitionData(device, device.Asset.Mac, context);

                            indirectScanRepository.AddOrUpdateAndSave(device.Asset.Id, ScannedBy.MsIntune, context, dateTime: now);

                            if (!scannedAssets.Contains(device.Asset.Id))
                            {
                                scannedAssets.Add(device.Asset.Id);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogTrace("Error in IntuneV2Manager.ProcessContainerDevices", ex, LogLevel.Warn_2);

                throw;
            }
            finally
            {
                // Clearing in finally drops the cached user lookups whether or not processing
                // failed.
                usernameAndDomainByEmail.Clear();
            }
        }

        /// <summary>
        /// Inserts new assets 100 at a time and reads each batch back by AssetUnique, ignoring case
        /// and keeping the first row per value, to learn their Ids. Each found Id is written to the
        /// asset and to its AssetCustom rows, which are then inserted in batches of 100. An asset
        /// whose AssetUnique is not found keeps Id 0, so its device is dropped later by the AssetId
        /// &gt; 0 filter.
        /// </summary>
        private void BulkSaveOrUpdateAssets(List<IntuneDevice> intuneDevices, IDbContext context)
        {
            LogTrace($"Saving {intuneDevices.Count} Assets");

            // Reset so that a device's AssetId is set only from the newly generated asset Id, in
            // the final pass of ProcessContainerDevices.
            intuneDevices.ForEach(x => x.AssetId = 0);

            foreach (var assetChunk in Utils.Chunk(intuneDevices.Select(x => x.Asset).Where(x => x != null), 100))
            {
                var assetChunkAsList = assetChunk.ToList();
                // Save all new Assets to the database
                assetRepository.BulkInsertAndSave(assetChunkAsList, context);

                var assetUniques = assetChunkAsList.Select(x => x.AssetUnique).ToList();

                // Save id of new Assets
                var insertedAssets = assetRepository.GetAssetByAssetUnique(assetUniques, context).GroupBy(x => x.AssetUnique, StringComparer.OrdinalIgnoreCase).ToDictionary(x => x.Key, x => x.First(), StringComparer.OrdinalIgnoreCase);

                foreach (var asset in assetChunkAsList)
                {
                    if (insertedAssets.TryGetValue(asset.AssetUnique, out var insertedAsset))
                    {
                        asset.Id = insertedAsset.Id;

                        asset.AssetCustom?.ForEach(x => x.AssetID = insertedAsset.Id);
                    }
                }

                foreach (var customAssetBatch in Utils.Chunk(assetChunkAsList.Where(x => x.AssetCustom != null).SelectMany(x => x.AssetCustom), 100))
                {
                    assetCustomRepository.BulkInsertAndSave(customAssetBatch, context, true, false, null, new List<string> {"Id"});
                }
            }
        }

        /// <summary>
        /// Writes assets that already have an Id. AssetCustom rows get the asset Id first; then
        /// assets and their custom rows are bulk-updated, 100 per call. Finally each asset's MAC
        /// address list is brought in line with its current Mac.
        /// </summary>
        private void SaveOrUpdateAssetCustom(List<IntuneDevice> intuneDevices, IDbContext context)
        {
            // Update existing Assets and their AssetCustom in the database
            intuneDevices = intuneDevices.Where(x => x.Asset != null).ToList();
            LogTrace($"Updating {intuneDevices.Count} Assets");

            intuneDevices.ForEach(x => x.Asset.AssetCustom?.ForEach(y => y.AssetID = x.Asset.Id));

            foreach (var assetBatch in Utils.Chunk(intuneDevices.Select(x => x.Asset), 100))
            {
                assetRepository.BulkUpdateAndSave(assetBatch, context);
            }

            LogTrace($"Saving {intuneDevices.Count(x => x.Asset.AssetCustom != null)} AssetCustom objects");

            foreach (var assetCustomBatch in Utils.Chunk(intuneDevices.Where(x => x.Asset.AssetCustom != null).SelectMany(x => x.Asset.AssetCustom), 100))
            {
                assetCustomRepository.BulkUpdateAndSave(assetCustomBatch, context, true, new List<string> { "Id" });
            }

            LogTrace("Done saving AssetCustom objects");

            // Runs after the bulk updates. UpdateAssetMacAddresses deletes stale MAC rows at once
            // through the repository, while new ones are only added to the asset's collection.
            intuneDevices.ForEach(x => UpdateAssetMacAddresses(x.Asset, x.Asset.Mac, context));
        }

        /// <summary>
        /// Builds an unsaved asset from a scanned device. AssetUnique is derived from type, name,
        /// cleaned WiFi MAC, serial number, device Guid and a host type chosen by
        /// useAzureAdHostType, with Domain null. Only AssetUnique depends on that flag, since
        /// SetDeviceMetadata later sets HostType to MsIntune either way. A failed IntuneId parse
        /// gives Guid.Empty.
        /// </summary>
        internal Asset BuildAssetFromDevice(IntuneDevice incomingDevice, DateTime now, IDictionary<string, AdUser> usernameAndDomainByEmail, bool useAzureAdHostType, bool skipUserData)
        {
            var macAddressCleaner = new MacAddressCleaner();
            var assetMacAddress = macAddressCleaner.Convert(incomingDevice.WiFiMacAddress);
            var assetType = GetAssetType(incomingDevice.OperatingSystem, incomingDevice.Model);

            Guid.TryParse(incomingDevice.IntuneId, out var deviceGuid);
            var createAssetUniqueModel =
                new Asset.CreateAssetUniqueModel
                {
                    AssetType = assetType,
                    Domain = null,
                    AssetName = GetAssetName(incomingDevice),
                    Mac = assetMacAddress,
                    SerialNumber = incomingDevice.SerialNumber,
                    HostType = useAzureAdHostType ? HostType.AzureAd : HostType.MsIntune,
                    DeviceGuid = deviceGuid
                };
            var asset = new Asset
            {
                Assettype = assetType,
                AssetUnique = Asset.CreateAssetUnique(createAssetUniqueModel),
                AssetName = GetAssetName(incomingDevice),
                Mac = assetMacAddress,
                OScode = incomingDevice.OsVersion,
                Version = incomingDevice.OsVersion,
                Firstseen = now,
                LastChanged = now
            };

            if (!skipUserData)
            {
                // Skipped when refreshing an asset the device already has. Otherwise username and
                // domain come from the email cache or the AD lookup.
                FillUserDataOnAsset(incomingDevice, usernameAndDomainByEmail, asset);
            }

            SetDeviceMetadata(incomingDevice, asset, now);

            // LocationID becomes -1 when the location list is null or the lookup returns null or
            // 0.
            int? locationId = scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            asset.LocationID = locationId == null || locationId == 0 ? -1 : (int)locationId;

            return asset;
        }

        /// <summary>
        /// Prefers DeviceName. Otherwise a parsable IntuneId is returned in standard Guid form, so
        /// an id given in upper case or in braces comes back lowercase and hyphenated. Failing
        /// both, a new random Guid is generated on every call.
        /// </summary>
        private string GetAssetName(IntuneDevice intuneDevice)
        {
            if (!string.IsNullOrWhiteSpace(intuneDevice.DeviceName))
            {
                return intuneDevice.DeviceName;
            }

            if (!Guid.TryParse(intuneDevice.IntuneId, out var intuneGuid))
            {
                return Guid.NewGuid().ToString();
            }

            return intuneGuid.ToString();
        }

        /// <summary>
        /// Runs only when the CredentialfullFingerprinting toggle is on. Manufacturer, model, OS
        /// name and OS version are serialised to JSON and passed to the recognition manager with
        /// the device's MAC. A failure is logged and swallowed, so recognition problems do not stop
        /// the device from being recorded as scanned.
        /// </summary>
        private void UpdateRecognitionData(IntuneDevice intuneDevice, string mac, IDbContext context)
        {
            if (FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled)
            {
                var recognitionData = new SystemRecognitionData
                {
                    Make = intuneDevice.Manufacturer,
                    Model = intuneDevice.Model,
                    OsName = intuneDevice.OperatingSystem,
                    OsVersion = intuneDevice.OsVersion
                };

                try
                {
                    recognitionManager.UpdateDeviceData(new CaptureDetailsData(CaptureProtocol.MsIntune, 0, JsonConvert.SerializeObject(recognitionData), true), mac, context);
                }
                catch (Exception ex)
                {
                    LogTrace($"Error while updating recognition data. Manufacturer: {intuneDevice.Manufacturer}, model: {intuneDevice.Model}, OS: {intuneDevice.OperatingSystem}, OS version: {intuneDevice.OsVersion}. {ex.GetInnermostExceptionMessage(string.Empty)}", ex, LogLevel.Warn_2);
                }
            }
        }

        /// <summary>
        /// Resolves username and domain from the device's lowercased email. A cache hit copies the
        /// cached pair. A miss queries AD by email, taking the domain from column 0 and the
        /// username from column 1 of the first row, and caches the result. When no row is found an
        /// empty AdUser is cached, so later devices with the same address copy it without a new
        /// query.
        /// </summary>
        private void FillUserDataOnAsset(IntuneDevice intuneDevice, IDictionary<string, AdUser> usernameAndDomainByEmail, Asset asset)
        {
            if (string.IsNullOrWhiteSpace(intuneDevice.EmailAddress))
            {
                return;
            }

            var email = intuneDevice.EmailAddress.ToLowerInvariant();

            if (string.IsNullOrWhiteSpace(email))
            {
                return;
            }

            if (usernameAndDomainByEmail.TryGetValue(email, out var adUser))
            {
                asset.Userdomain = adUser.Userdomain;
                asset.Username = adUser.Username;
                return;
            }

            using (DataTable adUserTable = scanConfig.SqlRepository.GetAdUserByEmail(db, email))
            {
                if (adUserTable != null && adUserTable.Rows.Count > 0)
                {
                    asset.Userdomain = adUserTable.Rows[0][0]?.ToString();
                    asset.Username = adUserTable.Rows[0][1]?.ToString();
                    usernameAndDomainByEmail.Add(email, new AdUser(asset.Username, asset.Userdomain));
                    return;
                }

                usernameAndDomainByEmail.Add(email, new AdUser());
            }
        }

        /// <summary>
        /// Classifies by the first matching substring of the trimmed, lowercased OS name, tested in
        /// a fixed order; Android comes before Linux, so an OS containing both is Android. For iOS,
        /// the model selects iPad, iPhone or iPod, otherwise Mobile. Example: OS 'iOS' with a model
        /// containing 'iphone' gives IPhone. Unless IncludeAllIntuneData is on, any type outside
        /// the supported list becomes Unknown, so 'Windows 10' returns Unknown in that mode.
        /// </summary>
        private static AssetTypes GetAssetType(string operatingSystem, string model)
        {
            var os = operatingSystem?.Trim().ToLowerInvariant() ?? string.Empty;
            var deviceModel = model ?? string.Empty;

            AssetTypes assetType;

            if (os.Contains("android") || os.Contains("aosp"))
            {
                assetType = AssetTypes.Android;
            }
            else if (os.Contains("ios") || os.Contains("iphone"))
            {
                assetType = deviceModel.CaseInsensitiveContains("ipad") ? AssetTypes.IPad
                    : deviceModel.CaseInsensitiveContains("iphone") ? AssetTypes.IPhone
                    : deviceModel.CaseInsensitiveContains("ipod") ? AssetTypes.IPod
                    : AssetTypes.Mobile;
            }
            else if (os.Contains("linux"))
            {
                assetType = AssetTypes.Linux;
            }
            else if (os.Contains("chrome"))
            {
                assetType = AssetTypes.ChromeOS;
            }
            else if (os.Contains("windows"))
            {
                assetType = AssetTypes.Windows;
            }
            else if (os.Contains("hololens"))
            {
                assetType = AssetTypes.HoloLens;
            }
            else if (os.Contains("macos") || os.Contains("mac os") || os.Contains("macmdm") || os.Contains("osx") || os.Contains("os x") || os.Contains("darwin"))
            {
                assetType = AssetTypes.Apple;
            }
            else if (os.Contains("xbox") || os.Contains("playstation"))
            {
                assetType = AssetTypes.GameConsole;
            }
            else
            {
                assetType = AssetTypes.Unknown;
            }

            // Logged before the toggle remapping, so types remapped to Unknown below are not
            // reported.
            if (assetType == AssetTypes.Unknown)
            {
                LogTrace($"Could not determine the asset type for operating system '{operatingSystem}' and model '{model}'. Using the default asset type.");
            }

            var supportedAssetTypes = new List<AssetTypes>
            {
                AssetTypes.Android,
                AssetTypes.IPad,
                AssetTypes.IPhone,
                AssetTypes.IPod,
                AssetTypes.ChromeOS,
                AssetTypes.Mobile,
                AssetTypes.Linux
            };

            if (!FeatureTogglesProvider.IsIncludeAllIntuneDataEnabled && !supportedAssetTypes.Contains(assetType))
            {
                return AssetTypes.Unknown;
            }

            return assetType;
        }

        /// <summary>
        /// Finds a stored asset for a device that has none, trying first with the
        /// MsIntune-host-type AssetUnique and then with the Azure AD one. With no match and
        /// alwaysIncludeAllRecords false, a device lacking a WiFi MAC or a serial number is skipped
        /// by returning null, unless an earlier scan stored its IntuneId. A match is refreshed from
        /// the first built asset and returned; otherwise that built asset is returned as new, with
        /// Id 0.
        /// </summary>
        internal Asset ResolveExistingAsset(Asset asset, Func<bool, Asset> createAssetFunc, IDbContext context, DateTime now, Guid incomingAzureAdObjectGuid, Guid incomingIntuneId, HashSet<string> existingIntuneIds, bool alwaysIncludeAllRecords, IntuneDevice device)
        {
            var assetFromDevice = createAssetFunc(false);

            var matchingAsset = FindMatchingAsset(asset, assetFromDevice, incomingAzureAdObjectGuid, incomingIntuneId, context);

            if (matchingAsset == null)
            {
                // The second build changes only the AssetUnique. The passed-asset check and the
                // Azure AD lookup inside FindMatchingAsset repeat with the same arguments.
                matchingAsset = FindMatchingAsset(asset, createAssetFunc(true), incomingAzureAdObjectGuid, incomingIntuneId, context);
            }

            if (matchingAsset == null && !alwaysIncludeAllRecords)
            {
                // Example: no match, WiFi MAC present, serial number empty and IntuneId not in
                // existingIntuneIds gives null, and the device is dropped. The same device with
                // both values present becomes a new asset.
                if (string.IsNullOrWhiteSpace(device.WiFiMacAddress) || string.IsNullOrWhiteSpace(device.SerialNumber))
                {
                    if (!existingIntuneIds.Contains(device.IntuneId))
                    {
                        return null;
                    }
                }
            }

            Asset newAsset;
            if (matchingAsset != null)
            {
                UpdateExistingAssetData(now, assetFromDevice, matchingAsset);

                newAsset = matchingAsset;
            }
            else
            {
                newAsset = assetFromDevice;

                LogTrace($"Create new Asset for: {newAsset.AssetUnique}.", null, LogLevel.Debug_1);
            }

            return newAsset;
        }

        /// <summary>
        /// Copies values from existingAsset, the freshly built asset, onto matchingAsset, the
        /// stored one. Name, type and description are copied through Utils.DoIfNoValueOrFalse with
        /// their lock flags. OS code, version, MAC, LastChanged, Memory and Username are copied
        /// unconditionally. Custom data is merged only when both sides have entries, and only from
        /// the first entry of each.
        /// </summary>
        private void UpdateExistingAssetData(DateTime time, Asset existingAsset, Asset matchingAsset)
        {
            Utils.DoIfNoValueOrFalse(matchingAsset.AssetNameLock, () => { matchingAsset.AssetName = existingAsset.AssetName; });
            Utils.DoIfNoValueOrFalse(matchingAsset.AssetTypeLock, () => { matchingAsset.Assettype = existingAsset.Assettype; });
            Utils.DoIfNoValueOrFalse(matchingAsset.Descriptionlock, () => { matchingAsset.Description = existingAsset.Description; });

            matchingAsset.OScode = existingAsset.OScode;
            matchingAsset.Version = existingAsset.Version;
            matchingAsset.Mac = existingAsset.Mac;
            matchingAsset.LastChanged = existingAsset.LastChanged;
            matchingAsset.Memory = existingAsset.Memory;
            matchingAsset.Username = existingAsset.Username;

            if (matchingAsset.AssetCustom?.Any() == true &&
                existingAsset.AssetCustom?.Any() == true)
            {
                var existingAssetCustom = matchingAsset.AssetCustom[0];
                var incomingAssetCustom = existingAsset.AssetCustom[0];

                // State is set to 1 only when configuration lets MsIntune make indirect assets
                // active and also allows the current state to change on rescan.
                if (scanConfig.MakeActiveIndirect(ScannedBy.MsIntune, true) && scanConfig.CanChangeStateOnRescan(existingAssetCustom.State))
                {
                    LogTrace("Asset will become active.");
                    existingAssetCustom.State = 1;
                }

                Utils.DoIfNoValueOrFalse(existingAssetCustom.ManufacturerLock, () => { existingAssetCustom.Manufacturer = incomingAssetCustom.Manufacturer; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.LockSystemSku, () => { existingAssetCustom.SystemSku = incomingAssetCustom.SystemSku; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.PurchaseDateLock, () => { existingAssetCustom.PurchaseDate = incomingAssetCustom.PurchaseDate; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.WarrantyDateLock, () => { existingAssetCustom.Warrantydate = incomingAssetCustom.Warrantydate; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.ContactLock, () => { existingAssetCustom.Contact = incomingAssetCustom.Contact; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.LocationLock, () => { existingAssetCustom.Location = incomingAssetCustom.Location; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.SerialnumberLock, () => { existingAssetCustom.Serialnumber = incomingAssetCustom.Serialnumber; });
                Utils.DoIfNoValueOrFalse(existingAssetCustom.ModelLock, () => { existingAssetCustom.Model = incomingAssetCustom.Model; });

                // Stamped with the save time whenever custom data was merged, whether or not any
                // unlocked field changed.
                existingAssetCustom.Lastchanged = time;
            }
        }

        /// <summary>
        /// Tries four sources in order and returns the first hit: the passed asset; an Azure AD
        /// object match when MsGraph Azure AD scanning is enabled; an exact AssetUnique match; then
        /// MAC plus serial number. AssetCustom[0] exists for assets from BuildAssetFromDevice,
        /// because SetDeviceMetadata always gives them exactly one entry.
        /// </summary>
        private Asset FindMatchingAsset(Asset asset, Asset assetFromDevice, Guid incomingAzureAdObjectGuid, Guid incomingIntuneId, IDbContext context)
        {
            // We prefer any found based on AssetId, since that also covers AD objects.
            var matchingAsset = asset ?? (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled ? FindAssetFromAzureAdObjectId(incomingAzureAdObjectGuid, incomingIntuneId, context) : null);

            if (matchingAsset != null)
            {
                return matchingAsset;
            }

            // GetAssetByAssetUnique covers exact matches for Intune IDs
            matchingAsset = assetRepository.GetAssetByAssetUnique(assetFromDevice.AssetUnique, context, true);

            if (matchingAsset != null)
            {
                LogTrace("Found matching asset using asset unique: " + assetFromDevice.AssetUnique, null, LogLevel.Debug_1);
                return matchingAsset;
            }

            // Try finding asset by mac address and serial number
            matchingAsset = assetRepository.GetAssetByMacAddressAndSerialNumber(assetFromDevice.Mac, assetFromDevice.AssetCustom[0].Serialnumber, context, true);

            if (matchingAsset != null)
            {
                LogTrace($"Found matching asset using mac address: {assetFromDevice.Mac}  and serial number: {assetFromDevice.AssetCustom[0].Serialnumber}", null, LogLevel.Debug_1);
            }

            return matchingAsset;
        }

        /// <summary>
        /// Stamps the asset with this server, service version and time now. It ORs the MsIntune bit
        /// into ScannedBy, keeping other scanners' bits, and sets Lastseen and Lasttried only if
        /// configuration allows it for MsIntune. HostType becomes MsIntune when unset or one of the
        /// four listed types; any other host type is kept.
        /// </summary>
        private void SetScanMetadata(Asset asset, DateTime now)
        {
            asset.LastSaved = now;
            asset.LastChanged = now;
            asset.Scanserver = scanConfig.ThisServer;
            asset.ServiceVersion = scanConfig.ServiceVersion;
            asset.ScannedBy |= ScannedBy.MsIntune;

            if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.MsIntune))
            {
                asset.Lastseen = now;
                asset.Lasttried = now;
            }

            var hostTypesToReplace = new List<HostType>
            {
                HostType.AzureAd,
                HostType.AzureAdStillManaged,
                HostType.ActiveDirectory,
                HostType.MsGraph
            };

            if (!asset.HostType.HasValue || hostTypesToReplace.Contains(asset.HostType.Value))
            {
                asset.HostType = HostType.MsIntune;
            }
        }

        /// <summary>
        /// Leaves the asset's MAC list holding only the cleaned new MAC. A blank cleaned value
        /// clears the collection without any repository call. Otherwise entries with a different
        /// MAC, compared ignoring case, are deleted and saved at once. The new MAC is then added
        /// with MsIntune as finder, unless it is already present or MacAddressHelper.IsZeroMac
        /// rejects it. Example: list {A, B} with new MAC B leaves {B}.
        /// </summary>
        private void UpdateAssetMacAddresses(Asset asset, string newMac, IDbContext context)
        {
            MacAddressCleaner macAddressCleaner = new MacAddressCleaner();

            var newNormalizedMac = macAddressCleaner.Convert(newMac);

            if (string.IsNullOrWhiteSpace(newNormalizedMac))
            {
                asset.AssetMacAddresses.Clear();

                return;
            }

            // Remove any other Mac addresses which are acutally not the new Mac address
            foreach (var assetMacAddress in asset.AssetMacAddresses.Where(x => !x.Mac.Equals(newNormalizedMac, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                asset.AssetMacAddresses.Remove(assetMacAddress);
                assetMacAddressRepository.RemoveAndSave(assetMacAddress, context);
            }

            // Add the new Mac address
            if (!asset.AssetMacAddresses.Select(x => x.Mac).ToList().CaseInsensitiveContains(newNormalizedMac) && !MacAddressHelper.IsZeroMac(newNormalizedMac))
            {
                var assetMacAddress = new AssetMacAddress
                {
                    Mac = newNormalizedMac,
                    AssetID = asset.Id,
                    FoundByLastScanTypeBitmask = ScannedBy.MsIntune
                };

                asset.AssetMacAddresses.Add(assetMacAddress);
            }
        }

        /// <summary>
        /// Sets Firstseen, clears AssetTypeLock and ManualMAC, forces HostType to MsIntune, and
        /// replaces AssetCustom with a single entry in State 1. That entry holds manufacturer,
        /// model, and the serial number in both serial fields.
        /// </summary>
        private static void SetDeviceMetadata(IntuneDevice incomingDevice, Asset asset, DateTime now)
        {
            asset.Firstseen = now;
            asset.AssetTypeLock = false;
            asset.HostType = HostType.MsIntune;
            asset.ManualMAC = false;

            asset.AssetCustom = new List<AssetCustom>
            {
                new()
                {
                    State = 1,
                    Manufacturer = incomingDevice.Manufacturer,
                    Model = incomingDevice.Model,
                    Serialnumber = incomingDevice.SerialNumber,
                    SerialNumberScanned = incomingDevice.SerialNumber
                }
            };
        }

        /// <inheritdoc/>
        public void RescanAsset(int assetId)
        {
            // Follows the chain from asset to its linked Intune device to that device's container,
            // returning without changes if any link is missing. Otherwise ScanNow is set on each
            // enabled target configured for the container's tenant, and the context manager saves
            // once more at the end.
            LogTrace($"Start {nameof(RescanAsset)} of asset with id: {assetId}");

            using var contextManager = new ContextManager(dbContextFactory, null, null);

            var asset = assetRepository.FindById(assetId, contextManager.Context);

            if (asset == null)
            {
                return;
            }

            var intuneDevice = intuneDeviceRepository.FindByAssetId(assetId, contextManager.Context);

            if (intuneDevice == null)
            {
                return;
            }

            var intuneContainer = intuneContainerRepository.FindById(intuneDevice.IntuneContainerId, contextManager.Context);

            if (intuneContainer == null)
            {
                return;
            }

            SetScanNowOnIntuneV2ScanningTargetsConfiguredForTenant(intuneContainer, contextManager.Context);

            contextManager.SaveChanges();
        }

        // There is no support for scanning only one tenant.
        // Best we can do is set scan now on all Intune service client app configured scanning targets that is configured for this tenant id
        private void SetScanNowOnIntuneV2ScanningTargetsConfiguredForTenant(IntuneContainer intuneContainer, IDbContext context)
        {
            LogTrace($"Determine Intune ScanningTargets to set scan now for tenant: {intuneContainer.TenantId}.");

            // Targets come from the configuration cache rather than a query. Each matching target
            // is saved through the repository right away.
            var intuneServiceClientAppTargetSet = scanConfig.IntuneV2ScanningTargetCache.CachedItems;

            if (intuneServiceClientAppTargetSet.IsNullOrEmpty() || intuneServiceClientAppTargetSet.Count == 0)
            {
                return;
            }

            // Only enabled targets are candidates.
            intuneServiceClientAppTargetSet = intuneServiceClientAppTargetSet.Where(x => x.Enabled).ToList();

            if (intuneServiceClientAppTargetSet.Count == 0)
            {
                return;
            }

            foreach (var intuneSct in intuneServiceClientAppTargetSet)
            {
                // A target matches when one of its credentials has a Username equal, by ordinal
                // case-sensitive ==, to the string form of the tenant id.
                var sctCredentials = scanConfig.CredentialManager.GetCredentialsForIntuneV2Target(intuneSct.Id);
                if (sctCredentials.Where(x => x.Username == intuneContainer.TenantId.ToString()).ToList().Any())
                {
                    intuneSct.ScanNow = true;
                    intuneScanningTargetRepository.UpdateAndSave(intuneSct, context);
                }
            }
        }

        /// <summary>
        /// Row shape for the mapping query in SanitizeCollectedData. Its property names match that
        /// query's column aliases: Id, IntuneDeviceId and IntuneApplicationId.
        /// </summary>
        private sealed class DataRowRecord
        {
            public int Id { get; set; }

            public string IntuneDeviceId { get; set; } = string.Empty;

            public string IntuneApplicationId { get; set; } = string.Empty;
        }
    }
}
