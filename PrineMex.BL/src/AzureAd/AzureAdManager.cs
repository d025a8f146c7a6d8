/*
 * Scans Azure AD tenants through the agent and rewrites what is stored for each tenant, and also
 * rescans, refreshes and prunes stored objects. ProcessAzureAd groups a target's credentials, and
 * ScanTenants picks a working Graph credential for each group and gathers the containers and
 * errors into one AzureAdScanResult. Save then writes the errors, replaces each tenant's stored
 * container (old memberships, objects and container row go, then devices are linked to assets and
 * objects, type rows and memberships are inserted), and records the target's error text. The
 * maintenance methods load stored objects, find a credential per tenant from the cached targets,
 * and update or delete through the repositories.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Enums;
using PrineMex.Domain.MsGraph;
using PrineMex.IBL.AzureAd;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AzureAd;
using PrineMex.IDL.Intune;
using PrineMex.ISA.AzureAd;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Microsoft.EntityFrameworkCore;
using OperatingSystem = PrineMex.Domain.OperatingSystem;
using IContext = Ralvorix.EF.Toolkit.IDbContext;
using Ralvorix.Scanning;

namespace PrineMex.BL.AzureAd
{
    [CLSCompliant(false)]
    public class AzureAdManager : IAzureAdManager
    {
        /// <summary>
        /// Every dependency is injected and checked for null in the constructor. No field is
        /// reassigned after construction, so the manager keeps no scan state between calls: each
        /// call builds its own result lists and its own database contexts.
        /// </summary>
        private readonly IAzureAdAgent _azureAdAgent;
        private readonly IAzureAdContainerRepository _azureAdContainerRepository;
        private readonly IAzureAdObjectRepository _azureAdObjectRepository;
        private readonly IAzureAdGroupMembershipRepository _azureAdGroupMembershipRepository;
        private readonly IAzureAdScanningTargetRepository _azureAdScanningTargetRepository;
        private readonly IAdComputerRepository _adComputerRepository;
        private readonly IIntuneDeviceRepository _intuneDeviceRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IErrorRepository _errorRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;
        private readonly IMsCloudServiceHelper _msCloudServiceHelper;
        private readonly IAzureAdOrganizationRepository _azureAdOrganizationRepository;
        private readonly IAzureAdDeviceRepository _azureAdDeviceRepository;
        private readonly IAzureAdGroupRepository _azureAdGroupRepository;
        private readonly IAzureAdUserRepository _azureAdUserRepository;

        public AzureAdManager(IAzureAdAgent azureAdAgent, IAzureAdContainerRepository azureAdContainerRepository,
            IAzureAdScanningTargetRepository azureAdScanningTargetRepository, IAzureAdObjectRepository azureAdObjectRepository,
            IAzureAdGroupMembershipRepository azureAdGroupMembershipRepository, IAssetRepository assetRepository, IAssetGroupRepository assetGroupRepository,
            IErrorRepository errorRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig, IDateTimeService dateTimeService,
            IMsCloudServiceHelper msCloudServiceHelper, IAdComputerRepository adComputerRepository, IIntuneDeviceRepository intuneDeviceRepository,
            IAzureAdOrganizationRepository azureAdOrganizationRepository, IAzureAdDeviceRepository azureAdDeviceRepository,
            IAzureAdGroupRepository azureAdGroupRepository, IAzureAdUserRepository azureAdUserRepository)
        {
            // Each dependency fails fast with ArgumentNullException naming the parameter. The
            // class then never has to check a field for null.
            _azureAdAgent = azureAdAgent ?? throw new ArgumentNullException(nameof(azureAdAgent));
            _azureAdContainerRepository = azureAdContainerRepository ?? throw new ArgumentNullException(nameof(azureAdContainerRepository));
            _azureAdObjectRepository = azureAdObjectRepository ?? throw new ArgumentNullException(nameof(azureAdObjectRepository));
            _azureAdGroupMembershipRepository = azureAdGroupMembershipRepository ?? throw new ArgumentNullException(nameof(azureAdGroupMembershipRepository));
            _azureAdScanningTargetRepository = azureAdScanningTargetRepository ?? throw new ArgumentNullException(nameof(azureAdScanningTargetRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _errorRepository = errorRepository ?? throw new ArgumentNullException(nameof(errorRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _msCloudServiceHelper = msCloudServiceHelper ?? throw new ArgumentNullException(nameof(msCloudServiceHelper));
            _adComputerRepository = adComputerRepository ?? throw new ArgumentNullException(nameof(adComputerRepository));
            _intuneDeviceRepository = intuneDeviceRepository ?? throw new ArgumentNullException(nameof(intuneDeviceRepository));
            _azureAdOrganizationRepository = azureAdOrganizationRepository ?? throw new ArgumentNullException(nameof(azureAdOrganizationRepository));
            _azureAdDeviceRepository = azureAdDeviceRepository ?? throw new ArgumentNullException(nameof(azureAdDeviceRepository));
            _azureAdGroupRepository = azureAdGroupRepository ?? throw new ArgumentNullException(nameof(azureAdGroupRepository));
            _azureAdUserRepository = azureAdUserRepository ?? throw new ArgumentNullException(nameof(azureAdUserRepository));
        }

        /// <summary>
        /// Entry point for one scanning target. Credentials are grouped by Username, which
        /// ScanTenants logs as the tenant id, so every group holds the credentials for one tenant.
        /// For example, Usernames A, A and B give two groups, [A, A] and [B]. All groups are
        /// scanned before anything is saved, and Save also runs when every tenant failed, so the
        /// target's error text and scan time are still written.
        /// </summary>
        public void ProcessAzureAd(List<SystemCredential> credentials, AzureAdScanningTarget target)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "ProcessAzureAd", LoggingType.Internal);
            List<List<SystemCredential>> tenantSystemCredentials = credentials.GroupBy(c => c.Username).Select(grp => grp.ToList()).ToList();
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"TenantsInTarget: {tenantSystemCredentials.Count}", LoggingType.Internal);
            AzureAdScanResult scanResult = ScanTenants(tenantSystemCredentials, target);
            Save(scanResult, target);
        }

        /// <summary>
        /// Returns one result for the whole target. A tenant fails on its own: a tenant with no
        /// working credential, or one whose scan throws, adds the same message to both Errors and
        /// ScanningTargetErrors, and the loop moves on to the next tenant. An empty outer list
        /// gives a single "No credentials found" error that names the target, and no containers.
        /// </summary>
        public AzureAdScanResult ScanTenants(List<List<SystemCredential>> credentialsGroupedByTenantId, AzureAdScanningTarget target)
        {
            var scanResult = new AzureAdScanResult();
            if (!credentialsGroupedByTenantId.Any())
            {
                string nocreds = "No credentials found for target: " + target.Name;
                scanResult.Errors.Add(new Error(ScanningErrorType.AddError, nocreds, _scanConfig.ThisServer));
                scanResult.ScanningTargetErrors.Add(nocreds);
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, nocreds, LoggingType.Internal);
                return scanResult;
            }

            foreach (List<SystemCredential> systemCredentials in credentialsGroupedByTenantId)
            {
                // Each inner list comes from a GroupBy group, so it has at least one element and
                // index 0 is safe here.
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "TenantId: " + systemCredentials[0].Username, LoggingType.Internal);
                try
                {
                    // The result is passed in so that a connection failure during the check is
                    // recorded on this scan's result as well.
                    MsGraphCredential msGraphCredentialToUse = GetMsGraphCredentialToUse(systemCredentials, scanResult);
                    if (msGraphCredentialToUse == null)
                    {
                        string credsNotValid = "No valid credentials found to scan Azure AD tenant: " + systemCredentials.First().Username;
                        scanResult.Errors.Add(new Error(ScanningErrorType.AddError, credsNotValid, _scanConfig.ThisServer));
                        scanResult.ScanningTargetErrors.Add(credsNotValid);
                        Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, credsNotValid, LoggingType.Internal);
                        continue;
                    }

                    // Built fresh for each tenant, so each tenant's DatabaseTime is read when that
                    // tenant's scan starts. The target's LastScanned goes in as
                    // TargetLastScanDateTime.
                    AzureAdScanningProperties scanningProperties = CreateScanningProperties(target);

                    scanResult.Containers.Add(_azureAdAgent.ScanAzureAd(msGraphCredentialToUse, scanningProperties));
                }
                catch (Exception ex)
                {
                    // Only the top-level message is kept here. Save and the other catch blocks log
                    // the innermost message instead.
                    string exmsg = ex.Message;
                    scanResult.Errors.Add(new Error(ScanningErrorType.AddError, exmsg, _scanConfig.ThisServer));
                    scanResult.ScanningTargetErrors.Add(exmsg);
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, exmsg, LoggingType.Internal);
                }
            }

            return scanResult;
        }

        /// <summary>
        /// Tries the credentials in list order and returns the first one the agent reports as Ok. A
        /// ConnectionFailure ends the search at once with null, because later credentials would go
        /// through the same connection. Any other result moves on to the next credential. When
        /// scanResult is null, as in the rescan and maintenance paths, a connection failure is only
        /// logged.
        /// </summary>
        public MsGraphCredential GetMsGraphCredentialToUse(List<SystemCredential> credentialsForTenant, AzureAdScanResult scanResult = null)
        {
            foreach (SystemCredential credential in credentialsForTenant)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Try credential: " + credential.Name, LoggingType.Internal);
                MsGraphCredential msGraphCredential = _msCloudServiceHelper.SystemCredentialToMsGraphCredential(credential, LogSection.AzureActiveDirectoryScanManager);
                CredentialCheckResult credentialCheckResult = _azureAdAgent.IsValidCredential(msGraphCredential);

                if (credentialCheckResult == CredentialCheckResult.ConnectionFailure)
                {
                    string msg = "Connection failure, verify the proxy configuration";
                    scanResult?.Errors.Add(new Error(ScanningErrorType.AddError, msg, _scanConfig.ThisServer));
                    scanResult?.ScanningTargetErrors.Add(msg);
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, msg, LoggingType.Internal);
                    break;
                }
                if (credentialCheckResult == CredentialCheckResult.Ok)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "valid credential: " + credential.Name, LoggingType.Internal);
                    return msGraphCredential;
                }
            }
            return null;
        }

        /// <summary>
        /// The three writes run in a fixed order. SaveErrors is not guarded by its own try, so if
        /// it throws, no containers are saved and the target is not updated; the exception is only
        /// logged here. SaveContainer catches its own failures, so one bad tenant neither stops the
        /// others nor stops the target update.
        /// </summary>
        public void Save(AzureAdScanResult scanResult, AzureAdScanningTarget target)
        {
            try
            {
                SaveErrors(scanResult);
                SaveContainers(scanResult);
                SaveScanningTargetErrors(scanResult, target);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "Save finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
            }
        }

        /// <summary>
        /// All collected errors go in one repository call on a context that is disposed right
        /// after.
        /// </summary>
        private void SaveErrors(AzureAdScanResult scanResult)
        {
            using (IDbContext context = new ContextManager(_dbContextFactory).Context)
            {
                _errorRepository.AddOrUpdateAndSave(scanResult.Errors, context);
            }
        }

        /// <summary>
        /// Each container is saved in its own context and transaction scope. Containers are handled
        /// in scan order, and a failure in one is logged inside SaveContainer.
        /// </summary>
        public void SaveContainers(AzureAdScanResult scanResult)
        {
            foreach (AzureAdContainer container in scanResult.Containers)
            {
                SaveContainer(container);
            }
        }

        /// <summary>
        /// Reads ScanTimeOutInSeconds from the app settings and falls back to 900 seconds when the
        /// value is missing, blank or not an integer. For example, "1200" gives 1200 and "abc"
        /// gives 900. Any value int.TryParse accepts, including zero or a negative number, is
        /// returned unchanged.
        /// </summary>
        private int GetCommandTimeout()
        {
            string scanTimeout = ConfigurationManager.AppSettings["ScanTimeOutInSeconds"];
            int lngScanTimeOut;
            if (!string.IsNullOrWhiteSpace(scanTimeout) && int.TryParse(scanTimeout, out lngScanTimeOut))
            {
                return lngScanTimeOut;
            }
            return 900;
        }

        /// <summary>
        /// Replaces all stored data for one tenant: the old container and everything under it are
        /// deleted, and the scanned container is inserted as new. The asset dictionary is read
        /// before the old objects are deleted, so devices in the new scan can still be matched to
        /// the assets their old rows pointed to. If containerId is null, the tenant is new and
        /// nothing is deleted.
        /// </summary>
        private void SaveContainer(AzureAdContainer container)
        {
            try
            {
                using (IDbContext context = new ContextManager(_dbContextFactory).Context)
                {
                    // Applies the configured timeout to every command run through this context,
                    // because deleting and inserting a large tenant can run long.
                    context.SetCommandTimeout(GetCommandTimeout());
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"tenantId: {container.TenantId}", LoggingType.Internal);
                    int? containerId = _azureAdContainerRepository.GetContainerIdForTenantIdNoTracking(container.TenantId, context);
                    Dictionary<Guid, Asset> azureIdToAssetDictForTenant =
                        _azureAdDeviceRepository.GetAzureIdToAssetDictForTenant(containerId, context);

                    // Memberships refer to objects by id, so they are removed before the objects,
                    // and the objects before the container row that holds them.
                    if (containerId != null)
                    {
                        RemoveGroupMemberships(containerId.Value, context);
                        _azureAdGroupMembershipRepository.RemoveMismatches(containerId.Value, context);
                        RemoveObjectsFromContainer(containerId.Value, context);
                        Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Delete Container", LoggingType.Internal);
                        _azureAdContainerRepository.RemoveBy(c => c.Id == containerId.Value, context);
                    }

                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Save all objects", LoggingType.Internal);
                    // Assets must be saved first. SaveNewContainer later reads each device's
                    // AssetId.Value to add the assets to the default group, and that value is only
                    // set here.
                    SaveAdObjects(container, azureIdToAssetDictForTenant, context);
                    SaveNewContainer(container, context);
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Save object finished", LoggingType.Internal);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "SaveContainer failed: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
            }
        }

        /// <summary>
        /// Runs a raw DELETE on the context's connection and repeats it while a pass still reports
        /// deleted rows. When rows exist, at least two statements run, and the last one returns 0.
        /// The container id is sent as a parameter and not put into the SQL text.
        /// </summary>
        private void RemoveGroupMemberships(int id, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Delete all GroupMemberships", LoggingType.Internal);
            int deleted;
            do
            {
                deleted = DB.Instance.ExecuteNonQuery(
                    ((DbContext)context).Database.GetDbConnection(),
                    "DELETE FROM GroupMembership WHERE ADcontainer_id = @containerId",
                    new[]
                    {
                        DB.Instance.NewDBParameter("@containerId", id),
                    });
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, deleted > 0 ? $"deleted {deleted} GroupMemberships for containerId {id}" : "no derivatives left for this id", LoggingType.Internal);
            }
            while (deleted > 0);
        }

        /// <summary>
        /// Works the same way as RemoveGroupMemberships, against the ADObject table. It is called
        /// only after the memberships of the container are gone.
        /// </summary>
        private void RemoveObjectsFromContainer(int id, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Delete all ADObjects", LoggingType.Internal);
            int deleted;
            do
            {
                deleted = DB.Instance.ExecuteNonQuery(
                    ((DbContext)context).Database.GetDbConnection(),
                    "DELETE FROM ADObject WHERE ADcontainer_id = @containerId",
                    new[]
                    {
                        DB.Instance.NewDBParameter("@containerId", id),
                    });
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, deleted > 0 ? $"deleted {deleted} ADObjects for containerId {id}" : "no derivatives left for this id", LoggingType.Internal);
            }
            while (deleted > 0);
        }

        /// <summary>
        /// Shortens organization and object strings to their column limits before insert. Each
        /// property keeps its own limit. Null parts are skipped in the helpers.
        /// </summary>
        private static void TruncateStringPropertiesForContainer(AzureAdContainer container)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "TruncateStringPropertiesForContainer", LoggingType.Internal);
            TruncateStringPropertiesAzureAdOrganization(container.AzureAdOrganization);
            TruncateStringPropertiesAzureAdObjects(container.AzureAdObjects);
        }

        /// <summary>
        /// A missing organization is left alone. The limits differ per field, for example 10 for
        /// CountryLetterCode and 500 for Street.
        /// </summary>
        private static void TruncateStringPropertiesAzureAdOrganization(AzureAdOrganization azureAdOrganization)
        {
            if (azureAdOrganization == null)
                return;

            azureAdOrganization.BusinessPhone = TruncateString(azureAdOrganization.BusinessPhone, 50, "BusinessPhone");
            azureAdOrganization.City = TruncateString(azureAdOrganization.City, 500, "City");
            azureAdOrganization.Country = TruncateString(azureAdOrganization.Country, 500, "Country");
            azureAdOrganization.CountryLetterCode = TruncateString(azureAdOrganization.CountryLetterCode, 10, "CountryLetterCode");
            azureAdOrganization.Displayname = TruncateString(azureAdOrganization.Displayname, 256, "Displayname");
            azureAdOrganization.PostalCode = TruncateString(azureAdOrganization.PostalCode, 60, "PostalCode");
            azureAdOrganization.State = TruncateString(azureAdOrganization.State, 300, "State");
            azureAdOrganization.Street = TruncateString(azureAdOrganization.Street, 500, "Street");
        }

        /// <summary>
        /// Each object gets all three helpers, and the helpers skip whichever of user, group or
        /// device is null, so an object of any type passes through safely.
        /// </summary>
        private static void TruncateStringPropertiesAzureAdObjects(List<AzureAdObject> adObjects)
        {
            foreach (AzureAdObject adObject in adObjects)
            {
                TruncateStringPropertiesAzureAdUser(adObject.AzureAdUser);
                TruncateStringPropertiesAzureAdGroup(adObject.AzureAdGroup);
                TruncateStringPropertiesAzureAdDevice(adObject.AzureAdDevice);
            }
        }

        /// <summary>
        /// Most user fields allow 500 characters. Phone-like fields and PostalCode allow 50,
        /// Country allows 100, and the list-like fields OtherMails and ProxyAddresses allow 4000.
        /// </summary>
        private static void TruncateStringPropertiesAzureAdUser(AzureAdUser azureAdUser)
        {
            if (azureAdUser == null)
                return;

            azureAdUser.BusinessPhones = TruncateString(azureAdUser.BusinessPhones, 500, "BusinessPhones");
            azureAdUser.City = TruncateString(azureAdUser.City, 500, "City");
            azureAdUser.CompanyName = TruncateString(azureAdUser.CompanyName, 500, "CompanyName");
            azureAdUser.Country = TruncateString(azureAdUser.Country, 100, "Country");
            azureAdUser.Department = TruncateString(azureAdUser.Department, 500, "Department");
            azureAdUser.DisplayName = TruncateString(azureAdUser.DisplayName, 500, "DisplayName");
            azureAdUser.EmployeeId = TruncateString(azureAdUser.EmployeeId, 500, "EmployeeId");
            azureAdUser.EmployeeType = TruncateString(azureAdUser.EmployeeType, 500, "EmployeeType");
            azureAdUser.FaxNumber = TruncateString(azureAdUser.FaxNumber, 50, "FaxNumber");
            azureAdUser.GivenName = TruncateString(azureAdUser.GivenName, 500, "GivenName");
            azureAdUser.ImAddresses = TruncateString(azureAdUser.ImAddresses, 500, "ImAddresses");
            azureAdUser.JobTitle = TruncateString(azureAdUser.JobTitle, 500, "JobTitle");
            azureAdUser.Mail = TruncateString(azureAdUser.Mail, 500, "Mail");
            azureAdUser.ManagerUpn = TruncateString(azureAdUser.ManagerUpn, 500, "ManagerUpn");
            azureAdUser.MobilePhone = TruncateString(azureAdUser.MobilePhone, 50, "MobilePhone");
            azureAdUser.OfficeLocation = TruncateString(azureAdUser.OfficeLocation, 500, "OfficeLocation");
            azureAdUser.OnPremisesDomainName = TruncateString(azureAdUser.OnPremisesDomainName, 500, "OnPremisesDomainName");
            azureAdUser.OnPremisesOu = TruncateString(azureAdUser.OnPremisesOu, 500, "OnPremisesOu");
            azureAdUser.OnPremisesDistinguishedName = TruncateString(azureAdUser.OnPremisesDistinguishedName, 500, "OnPremisesDistinguishedName");
            azureAdUser.OnPremisesImmutableId = TruncateString(azureAdUser.OnPremisesImmutableId, 500, "OnPremisesImmutableId");
            azureAdUser.OnPremisesSamAccountName = TruncateString(azureAdUser.OnPremisesSamAccountName, 500, "OnPremisesSamAccountName");
            azureAdUser.OnPremisesSecurityIdentifier = TruncateString(azureAdUser.OnPremisesSecurityIdentifier, 500, "OnPremisesSecurityIdentifier");
            azureAdUser.OnPremisesUserPrincipalName = TruncateString(azureAdUser.OnPremisesUserPrincipalName, 500, "OnPremisesUserPrincipalName");
            azureAdUser.OtherMails = TruncateString(azureAdUser.OtherMails, 4000, "OtherMails");
            azureAdUser.PasswordPolicies = TruncateString(azureAdUser.PasswordPolicies, 500, "PasswordPolicies");
            azureAdUser.PasswordProfile = TruncateString(azureAdUser.PasswordProfile, 500, "PasswordProfile");
            azureAdUser.PostalCode = TruncateString(azureAdUser.PostalCode, 50, "PostalCode");
            azureAdUser.ProxyAddresses = TruncateString(azureAdUser.ProxyAddresses, 4000, "ProxyAddresses");
            azureAdUser.StreetAddress = TruncateString(azureAdUser.StreetAddress, 500, "StreetAddress");
            azureAdUser.Surname = TruncateString(azureAdUser.Surname, 500, "Surname");
            azureAdUser.State = TruncateString(azureAdUser.State, 500, "State");
            azureAdUser.UserPrincipalName = TruncateString(azureAdUser.UserPrincipalName, 500, "UserPrincipalName");
        }

        /// <summary>
        /// Group limits are mostly 500. SecurityIdentifier allows 4000 and Visibility allows 50.
        /// </summary>
        private static void TruncateStringPropertiesAzureAdGroup(AzureAdGroup azureAdGroup)
        {
            if (azureAdGroup == null)
                return;

            azureAdGroup.Description = TruncateString(azureAdGroup.Description, 500, "Description");
            azureAdGroup.DisplayName = TruncateString(azureAdGroup.DisplayName, 500, "DisplayName");
            azureAdGroup.Mail = TruncateString(azureAdGroup.Mail, 500, "Mail");
            azureAdGroup.MailNickname = TruncateString(azureAdGroup.MailNickname, 500, "MailNickname");
            azureAdGroup.OnPremisesDomainName = TruncateString(azureAdGroup.OnPremisesDomainName, 500, "OnPremisesDomainName");
            azureAdGroup.OnPremisesNetBiosName = TruncateString(azureAdGroup.OnPremisesNetBiosName, 500, "OnPremisesNetBiosName");
            azureAdGroup.OnPremisesSamAccountName = TruncateString(azureAdGroup.OnPremisesSamAccountName, 500, "OnPremisesSamAccountName");
            azureAdGroup.OnPremisesSecurityIdentifier = TruncateString(azureAdGroup.OnPremisesSecurityIdentifier, 500, "OnPremisesSecurityIdentifier");
            azureAdGroup.ProxyAddresses = TruncateString(azureAdGroup.ProxyAddresses, 500, "ProxyAddresses");
            azureAdGroup.SecurityIdentifier = TruncateString(azureAdGroup.SecurityIdentifier, 4000, "SecurityIdentifier");
            azureAdGroup.Visibility = TruncateString(azureAdGroup.Visibility, 50, "Visibility");
        }

        /// <summary>
        /// All six device strings are limited to 500 characters.
        /// </summary>
        private static void TruncateStringPropertiesAzureAdDevice(AzureAdDevice azureAdDevice)
        {
            if (azureAdDevice == null)
                return;

            azureAdDevice.DisplayName = TruncateString(azureAdDevice.DisplayName, 500, "DisplayName");
            azureAdDevice.MdmAppId = TruncateString(azureAdDevice.MdmAppId, 500, "MdmAppId");
            azureAdDevice.OperatingSystem = TruncateString(azureAdDevice.OperatingSystem, 500, "OperatingSystem");
            azureAdDevice.OperatingSystemVersion = TruncateString(azureAdDevice.OperatingSystemVersion, 500, "OperatingSystemVersion");
            azureAdDevice.ProfileType = TruncateString(azureAdDevice.ProfileType, 500, "ProfileType");
            azureAdDevice.TrustType = TruncateString(azureAdDevice.TrustType, 500, "TrustType");
        }

        /// <summary>
        /// Returns the input unchanged unless MyStrings.Truncate reports that it shortened it. In
        /// that case the shortened value is returned and one debug line records the property name
        /// and the limit. The value itself is never logged.
        /// </summary>
        private static string TruncateString(string value, int maxSize, string propertyName)
        {
            string truncated = value;
            if (MyStrings.Truncate(value, maxSize, out string truncatedString))
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"{propertyName} got truncated to {maxSize} chars", LoggingType.Internal);
                truncated = truncatedString;
            }

            return truncated;
        }

        /// <summary>
        /// The row that is saved holds only the TenantId, so AddAndSave does not insert the scanned
        /// object graph with it. The scanned container is truncated after that copy is made. Its
        /// organization then gets the new container and shares the container's Id before it is
        /// saved.
        /// </summary>
        private void SaveNewContainer(AzureAdContainer container, IDbContext context)
        {
            var newContainer = new AzureAdContainer
            {
                TenantId = container.TenantId
            };
            TruncateStringPropertiesForContainer(container);

            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Create Container", LoggingType.Internal);
            AzureAdContainer dbContainer = _azureAdContainerRepository.AddAndSave(newContainer, context);
            if (dbContainer != null)
            {
                container.AzureAdOrganization.AzureAdContainer = dbContainer;
                container.AzureAdOrganization.Id = dbContainer.Id;
            }

            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Create Organization", LoggingType.Internal);
            _azureAdOrganizationRepository.AddAndSave(container.AzureAdOrganization, context);

            if (dbContainer != null)
            {
                // Objects and memberships point to the saved container only when the insert
                // returned a row.
                container.AzureAdObjects.ForEach(o => o.AzureAdContainer = dbContainer);
                container.AzureAdGroupMemberships.ForEach(o => o.AzureAdContainer = dbContainer);
            }

            // Objects must be inserted before memberships, since SaveContainerRelations writes the
            // database ids into the membership ends that SaveAdGroupMemberships puts into its SQL.
            SaveContainerRelations(dbContainer, container, context);
            SaveAdGroupMemberships(dbContainer, container);
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "Create Ralvorix asset for devices", LoggingType.Internal);
            // The ids passed here are the device AssetIds set in SaveAdObjects. They are
            // passed in chunks of 1000. For example, 2500 devices make three calls, with 1000,
            // 1000 and 500 ids.
            foreach (IEnumerable<AzureAdDevice> chunk in Utils.Chunk(container.AzureAdObjects.Where(o => o.AzureAdDevice != null).Select(o => o.AzureAdDevice), 1000))
            {
                _assetGroupRepository.AddAssetsToDefaultGroup(chunk.Select(d => d.AssetId.Value).ToList(), context);
            }
        }

        /// <summary>
        /// Inserts the ADObject rows one at a time, as SCOPE_IDENTITY returns only the last id of
        /// an insert, and gives the returned ids to the matching
        /// device, group or user. The type-specific rows are then bulk-inserted, and membership
        /// ends are resolved to the new ids.
        /// </summary>
        private void SaveContainerRelations(AzureAdContainer dbContainer, AzureAdContainer newContainer, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "SaveContainerRelations start", LoggingType.Internal);
            // A chunk size of 1 makes one INSERT per object. That way the single SCOPE_IDENTITY
            // value can always be matched to the object it belongs to.
            List<List<AzureAdObject>> azureAdObjects = Utils.Chunk(newContainer.AzureAdObjects, 1).ToList();
            int count = azureAdObjects.Count;
            // Progress is logged about ten times per run. For example, 25 objects give log = 2 and
            // a line at every second object, and 5 objects give log = 1 and a line at every
            // object.
            int log = count / 10;
            if (log < 1)
                log = 1;
            int i = 0;
            var azureAdDevices = new List<AzureAdDevice>();
            var azureAdGroups = new List<AzureAdGroup>();
            var azureAdUsers = new List<AzureAdUser>();

            foreach (IEnumerable<AzureAdObject> chunkOfAzureAdObjects in azureAdObjects)
            {
                i++;
                if (i % log == 0)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"Bulkinserting objects: {i}/{count}", LoggingType.Internal);
                }

                if (chunkOfAzureAdObjects.Any())
                {
                    // Builds one INSERT per chunk of one object. Only integers are put into the text:
                    // the container id and the object type as int.
                    StringBuilder sb = new StringBuilder("Insert into ADObject (ADcontainer_id, ADObjectType_ID )values");
                    foreach (AzureAdObject adObject in chunkOfAzureAdObjects)
                    {
                        sb.Append(
                            $"({dbContainer.Id}, {(int)adObject.AzureAdObjectType}),");
                    }

                    // The INSERT and the SELECT SCOPE_IDENTITY() are sent in one batch, so the
                    // identity comes from that insert's scope. Each one-row chunk must give back
                    // exactly one row; no row or a different count stops the save with an
                    // exception.
                    DataTable bulkInsertObjectId = DB.Instance.ExecuteDataset(string.Concat(sb.ToString().TrimEnd(','), ";", Environment.NewLine, "select SCOPE_IDENTITY()"));
                    if (bulkInsertObjectId.Rows.Count == 0)
                        throw new InvalidOperationException(
                            $"Object bulkInsert #{i} failed. Could not get inserted objectIds back from database");
                    if (bulkInsertObjectId.Rows.Count != chunkOfAzureAdObjects.Count())
                        throw new InvalidOperationException(
                            $"Object bulkInsert failed. Inserted {bulkInsertObjectId.Rows.Count} objects but expected {chunkOfAzureAdObjects.Count()}");

                    // Passes on the ids in the order of the chunk, so row n belongs to object n.
                    FillUpDevicesGroupsUsersLists(chunkOfAzureAdObjects, bulkInsertObjectId, azureAdDevices, azureAdGroups, azureAdUsers);
                }
            }

            // The type rows are inserted after every ADObject row exists, because each type row
            // takes the id of its ADObject as its own Id.
            BulkInsertAndSaveAzureAdDevices(azureAdDevices, context);
            BulkInsertAndSaveAzureAdGroups(azureAdGroups, context);
            BulkInsertAndSaveAzureAdUsers(azureAdUsers, context);

            // Runs after the inserts, because only then do the devices, groups and users hold
            // their database ids.
            SetAdObjectIdsForMemberships(azureAdDevices, azureAdGroups, azureAdUsers, newContainer.AzureAdGroupMemberships);
        }

        /// <summary>
        /// Gives row n's id to the device, group or user of object n, chosen by the object type,
        /// and adds it to the matching list. An object of any other type gets no id and goes to no
        /// list, but rowCount still advances so the rows stay aligned.
        /// </summary>
        void FillUpDevicesGroupsUsersLists(IEnumerable<AzureAdObject> currentObjectsChunk, DataTable bulkInsertedIds, List<AzureAdDevice> azureAdDevices, List<AzureAdGroup> azureAdGroups, List<AzureAdUser> azureAdUsers)
        {
            int rowCount = 0;
            foreach (AzureAdObject azureAdObject in currentObjectsChunk)
            {
                switch (azureAdObject.AzureAdObjectType)
                {
                    case AzureAdObjectType.Device:
                        azureAdObject.AzureAdDevice.Id = int.Parse(bulkInsertedIds.Rows[rowCount][0].ToString());
                        azureAdDevices.Add(azureAdObject.AzureAdDevice);
                        break;

                    case AzureAdObjectType.Group:
                        azureAdObject.AzureAdGroup.Id = int.Parse(bulkInsertedIds.Rows[rowCount][0].ToString());
                        azureAdGroups.Add(azureAdObject.AzureAdGroup);
                        break;

                    case AzureAdObjectType.User:
                        azureAdObject.AzureAdUser.Id = int.Parse(bulkInsertedIds.Rows[rowCount][0].ToString());
                        azureAdUsers.Add(azureAdObject.AzureAdUser);
                        break;
                }
                rowCount++;
            }
        }

        /// <summary>
        /// Sends the devices to the repository in chunks made by Utils.Chunk with size 100, with
        /// progress logged about ten times.
        /// </summary>
        void BulkInsertAndSaveAzureAdDevices(List<AzureAdDevice> devices, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "BulkInsertAndSaveAzureAdDevices start", LoggingType.Internal);
            List<List<AzureAdDevice>> devicesChunks = Utils.Chunk(devices, 100).ToList();
            int count = devicesChunks.Count;
            int log = count / 10;
            if (log < 1)
                log = 1;
            int i = 0;
            foreach (IEnumerable<AzureAdDevice> deviceList in devicesChunks)
            {
                i++;
                if (i % log == 0)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"Bulkinsert devices: {i}/{count}", LoggingType.Internal);
                }

                _azureAdDeviceRepository.BulkInsertAndSave(deviceList, context);
            }
        }

        /// <summary>
        /// Same scheme as for devices, for groups.
        /// </summary>
        void BulkInsertAndSaveAzureAdGroups(List<AzureAdGroup> groups, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "BulkInsertAndSaveAzureAdGroups start", LoggingType.Internal);
            List<List<AzureAdGroup>> groupChunks = Utils.Chunk(groups, 100).ToList();
            int count = groupChunks.Count;
            int log = count / 10;
            if (log < 1)
                log = 1;
            int i = 0;
            foreach (IEnumerable<AzureAdGroup> deviceList in groupChunks)
            {
                i++;
                if (i % log == 0)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"Bulkinsert Groups: {i}/{count}", LoggingType.Internal);
                }

                _azureAdGroupRepository.BulkInsertAndSave(deviceList, context);
            }
        }

        /// <summary>
        /// Same scheme as for devices, for users.
        /// </summary>
        void BulkInsertAndSaveAzureAdUsers(List<AzureAdUser> users, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "BulkInsertAndSaveAzureAdUsers start", LoggingType.Internal);
            List<List<AzureAdUser>> userChunks = Utils.Chunk(users, 100).ToList();
            int count = userChunks.Count;
            int log = count / 10;
            if (log < 1)
                log = 1;
            int i = 0;
            foreach (IEnumerable<AzureAdUser> usersList in userChunks)
            {
                i++;
                if (i % log == 0)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"Bulkinsert Users: {i}/{count}", LoggingType.Internal);
                }

                _azureAdUserRepository.BulkInsertAndSave(usersList, context);
            }
        }

        /// <summary>
        /// Builds one AzureId-to-database-id map for each type. ToDictionary throws
        /// ArgumentException if two items of the same type share an AzureId. Both ends of each
        /// membership are resolved on their own, checking the device first, then the group, then
        /// the user. An end whose AzureId is not in its map keeps the Id it already had.
        /// </summary>
        static void SetAdObjectIdsForMemberships(List<AzureAdDevice> azureAdDevices, List<AzureAdGroup> azureAdGroups, List<AzureAdUser> azureAdUsers, List<AzureAdGroupMembership> memberships)
        {
            var deviceAzureIdToId = azureAdDevices.ToDictionary(d => d.AzureId, d => d.Id);
            var groupAzureIdToId = azureAdGroups.ToDictionary(d => d.AzureId, d => d.Id);
            var userAzureIdtoId = azureAdUsers.ToDictionary(d => d.AzureId, d => d.Id);
            foreach (AzureAdGroupMembership membership in memberships)
            {
                AzureAdObject parentObject = membership.AzureAdObjectParent;
                if (parentObject.AzureAdDevice != null)
                {
                    if (deviceAzureIdToId.TryGetValue(parentObject.AzureAdDevice.AzureId, out int deviceId))
                    {
                        parentObject.Id = deviceId;
                    }
                }
                else if (parentObject.AzureAdGroup != null)
                {
                    if (groupAzureIdToId.TryGetValue(parentObject.AzureAdGroup.AzureId, out int groupId))
                    {
                        parentObject.Id = groupId;
                    }
                }
                else if (parentObject.AzureAdUser != null)
                {
                    if (userAzureIdtoId.TryGetValue(parentObject.AzureAdUser.AzureId, out int userId))
                    {
                        parentObject.Id = userId;
                    }
                }

                AzureAdObject childObject = membership.AzureAdObjectChild;
                if (childObject.AzureAdDevice != null)
                {
                    if (deviceAzureIdToId.TryGetValue(childObject.AzureAdDevice.AzureId, out int deviceId))
                    {
                        childObject.Id = deviceId;
                    }
                }
                else if (childObject.AzureAdGroup != null)
                {
                    if (groupAzureIdToId.TryGetValue(childObject.AzureAdGroup.AzureId, out int groupId))
                    {
                        childObject.Id = groupId;
                    }
                }
                else if (childObject.AzureAdUser != null)
                {
                    if (userAzureIdtoId.TryGetValue(childObject.AzureAdUser.AzureId, out int userId))
                    {
                        childObject.Id = userId;
                    }
                }
            }
        }

        /// <summary>
        /// Writes memberships in chunks made by Utils.Chunk with size 100, one multi-row INSERT per
        /// chunk. Only integer ids go into the SQL text. The parent and child ids are the ones set
        /// by SetAdObjectIdsForMemberships, so this must run after SaveContainerRelations.
        /// </summary>
        private void SaveAdGroupMemberships(AzureAdContainer dbContainer, AzureAdContainer newContainer)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, "SaveAdGroupMemberships", LoggingType.Internal);
            List<List<AzureAdGroupMembership>> chunks = Utils.Chunk(newContainer.AzureAdGroupMemberships, 100).ToList();
            int count = chunks.Count;
            int log = count / 10;
            if (log < 1)
                log = 1;
            int i = 0;
            foreach (var chunk in chunks)
            {
                i++;
                if (i % log == 0)
                {
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, $"Bulkinsert group memberships: {i}/{count}", LoggingType.Internal);
                }

                if (chunk.Any())
                {
                    StringBuilder sb = new StringBuilder("Insert into GroupMembership (parentObjectId, childObjectId, ADcontainer_id)values");
                    foreach (AzureAdGroupMembership membership in chunk)
                    {
                        sb.Append($"({membership.AzureAdObjectParent.Id}, {membership.AzureAdObjectChild.Id}, {dbContainer.Id}),");
                    }

                    int insertResult = DB.Instance.ExecuteNonQuery(sb.ToString().TrimEnd(','));
                    // A result of -1 stops the save and names the failing chunk by its number.
                    if (insertResult == -1)
                        throw new InvalidOperationException($"Membership bulkInsert #{i} failed. result < best match");
                }
            }
        }

        /// <summary>
        /// Makes sure every scanned device has a saved asset and records its AssetId. The database
        /// time and the indirect-active flag are read once and used for all devices. A device that
        /// already carries an Asset skips the lookup; every device is then stamped and either
        /// updated (Id &gt; 0) or added.
        /// </summary>
        private void SaveAdObjects(AzureAdContainer container, Dictionary<Guid, Asset> azureIdToAssetDictForTenant, IDbContext context)
        {
            using IEnumerator<AzureAdDevice> azureAdDevices = container.AzureAdObjects.Where(o => o.AzureAdDevice != null).Select(o => o.AzureAdDevice)
                .GetEnumerator();
            DateTime databaseDateTime = _dateTimeService.GetDatabaseDateTime();
            bool active = _scanConfig.MakeActiveIndirect(ScannedBy.AzureAd, true);

            while (azureAdDevices.MoveNext())
            {
                AzureAdDevice azureAdDevice = azureAdDevices.Current;
                if (azureAdDevice.Asset == null)
                {
                    Asset possibleAsset = null;
                    // The dictionary may be null, and so may the entry; possibleAsset then stays
                    // null and GetOrCreateAsset searches further.
                    azureIdToAssetDictForTenant?.TryGetValue(azureAdDevice.AzureId, out possibleAsset);
                    azureAdDevice.Asset = GetOrCreateAsset(possibleAsset, () => GetAssetFromAzureAdDevice(azureAdDevice, databaseDateTime), context, active, databaseDateTime, azureAdDevice.DeviceId);
                    azureAdDevice.AssetId = azureAdDevice.Asset.Id;
                    // Copies the asset id into any operating system rows, so they point to the
                    // asset once it is saved.
                    azureAdDevice.Asset.Operatingsystems?.ForEach(o => o.AssetId = azureAdDevice.Asset.Id);
                }

                UpdateAsset(databaseDateTime, azureAdDevice);

                if (azureAdDevice.Asset.Id > 0)
                {
                    azureAdDevice.Asset.Operatingsystems?.ForEach(o => o.AssetId = azureAdDevice.Asset.Id);
                    azureAdDevice.AssetId = azureAdDevice.Asset.Id;
                    _assetRepository.UpdateAndSave(azureAdDevice.Asset, context);
                }
                else
                {
                    // A new asset gets its id only from AddAndSave, so the operating system rows
                    // and the device take the id of the saved asset.
                    Asset asset = _assetRepository.AddAndSave(azureAdDevice.Asset, context);
                    azureAdDevice.Asset.Operatingsystems?.ForEach(os => os.AssetId = asset.Id);
                    azureAdDevice.AssetId = asset.Id;
                }
            }
        }

        /// <summary>
        /// Always builds the candidate asset first, because its AssetUnique is the last lookup key.
        /// An existing asset is chosen in this order: the one passed in, then one found by device
        /// id, then one found by AssetUnique. A match is updated from the candidate and returned;
        /// with no match, the candidate itself is returned for insert.
        /// </summary>
        private Asset GetOrCreateAsset(Asset asset, Func<Asset> assetFunc, IDbContext context, bool activeByAdIndirect, DateTime databaseDateTime, Guid deviceId)
        {
            Asset newAsset = assetFunc.Invoke();
            Asset oldAsset = asset ?? GetOldAssetByDeviceId(deviceId, context) ?? _assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, context, false);

            if (oldAsset != null)
            {
                // The name is replaced only when the stored asset is not name-locked and the scan
                // gave a non-blank name. The type is replaced only when it is not locked and the
                // scan gave a known type.
                if (oldAsset.AssetNameLock != true && !string.IsNullOrWhiteSpace(newAsset.AssetName))
                {
                    oldAsset.AssetName = newAsset.AssetName;
                }

                if (oldAsset.AssetTypeLock != true && newAsset.Assettype != AssetTypes.ASSET_UNKNOWN)
                {
                    oldAsset.Assettype = newAsset.Assettype;
                }

                if (!string.IsNullOrWhiteSpace(newAsset.OScode))
                {
                    oldAsset.OScode = newAsset.OScode;
                }

                if (!string.IsNullOrWhiteSpace(newAsset.Version))
                {
                    oldAsset.Version = newAsset.Version;
                }

                oldAsset.LastChanged = newAsset.LastChanged;

                // Scanned operating systems are added only when the stored asset has none, so an
                // existing list is never merged or replaced.
                if (!oldAsset.Operatingsystems.Any())
                {
                    oldAsset.Operatingsystems.AddRange(newAsset.Operatingsystems);
                }

                // Only the first custom row is compared on each side. Its State is taken from the
                // scan only when the indirect-active setting is on, while Lastchanged is set
                // whenever both sides have a custom row.
                if (oldAsset.AssetCustom?.Any() == true)
                {
                    if (newAsset.AssetCustom?.Any() == true)
                    {
                        AssetCustom oldAssetCustom = oldAsset.AssetCustom[0];
                        AssetCustom newAssetCustom = newAsset.AssetCustom[0];
                        if (activeByAdIndirect)
                        {
                            oldAssetCustom.State = newAssetCustom.State;
                        }

                        oldAssetCustom.Lastchanged = databaseDateTime;
                    }
                }

                return oldAsset;
            }

            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Verbose, "Asset: " + newAsset.AssetUnique + " not found in database, insert as new", LoggingType.Internal);
            return newAsset;
        }

        /// <summary>
        /// Looks for an asset id through the Intune device record first and the AD computer record
        /// second. Null from both means no asset is loaded.
        /// </summary>
        private Asset GetOldAssetByDeviceId(Guid deviceId, IDbContext context)
        {
            int? assetId = _intuneDeviceRepository.GetAssetIdByAzureAdDeviceId(deviceId, context, false) ??
                           _adComputerRepository.GetAssetIdByObjectGuid(deviceId, context, false);

            if (!assetId.HasValue)
            {
                return null;
            }

            return _assetRepository.GetAssetAndOs(assetId.Value, context);
        }

        /// <summary>
        /// Builds an unsaved asset from the device: the type comes from the OS strings, and the
        /// unique key from a Workstation model with no domain and the device's AzureId. A location
        /// id that is null or 0 becomes -1.
        /// </summary>
        private Asset GetAssetFromAzureAdDevice(AzureAdDevice device, DateTime dbTime)
        {
            var assignmentType = GetAssetTypeByOs(device.OperatingSystem, device.OperatingSystemVersion);
            var assetCreationModel = new Asset.CreateAssetUniqueModel
            {
                AssetType = assignmentType,
                Domain = null,
                AssetName = device.DisplayName,
                HostType = HostType.Workstation,
                DeviceGuid = device.AzureId
            };

            var asset = new Asset
            {
                Assettype = assignmentType,
                AssetUnique = Asset.CreateAssetUnique(assetCreationModel),
                AssetName = device.DisplayName,
                OScode = device.OperatingSystemVersion,
                Firstseen = dbTime,
                LastChanged = dbTime,
            };

            SetAssetProperties(asset, dbTime);

            int? locationId = _scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            asset.LocationID = locationId.HasValue && locationId.Value != 0 ? locationId.Value : -1;

            // An operating system row is made only for iPhones with both an OS name and a version,
            // and the version is taken from OScode.
            if (asset.Assettype == AssetTypes.APPLE_IPHONE && !string.IsNullOrWhiteSpace(device.OperatingSystem) && !string.IsNullOrWhiteSpace(asset.OScode))
            {
                asset.Operatingsystems.Add(
                    new OperatingSystem()
                    {
                        Caption = device.OperatingSystem,
                        Version = asset.OScode,
                        Lastchanged = dbTime
                    });
            }

            return asset;
        }

        /// <summary>
        /// Matches the trimmed, lower-cased OS name. For iOS or iPhone, the version string decides:
        /// "iPad" gives APPLE_IPAD and anything else, null included, gives APPLE_IPHONE. For
        /// example, " iOS " with "iPad" gives APPLE_IPAD. A null or unknown name gives
        /// ASSET_UNKNOWN.
        /// </summary>
        public static AssetTypes GetAssetTypeByOs(string operatingSystem, string operatingSystemVersion)
        {
            switch (operatingSystem?.Trim().ToLowerInvariant())
            {
                case "windowsserver":
                    return AssetTypes.WINDOWS_SERVER;
                case "windows":
                    return AssetTypes.WINDOWS;
                case "android":
                case "androidforwork":
                    return AssetTypes.ANDROID_PHONE;
                case "ios":
                case "iphone":
                    switch (operatingSystemVersion?.Trim().ToLowerInvariant())
                    {
                        case "ipad":
                            return AssetTypes.APPLE_IPAD;
                        default:
                            return AssetTypes.APPLE_IPHONE;
                    }

                default:
                    return AssetTypes.ASSET_UNKNOWN;
            }
        }

        /// <summary>
        /// Defaults for new assets only: type not locked, Workstation host type, no manual MAC, and
        /// one custom row with State 1.
        /// </summary>
        private static void SetAssetProperties(Asset asset, DateTime dbTime)
        {
            asset.Firstseen = dbTime;
            asset.AssetTypeLock = false;
            asset.HostType = HostType.Workstation;
            asset.AssetCustom = new List<AssetCustom>() { new AssetCustom() { State = 1 } };
            asset.ManualMAC = false;
        }

        /// <summary>
        /// Stamps all scan timestamps with the database time and clears the credential strings. The
        /// AzureAd flag is added with OR, so flags set by other scanners stay.
        /// </summary>
        private void UpdateAsset(DateTime dbTime, AzureAdDevice device)
        {
            Asset asset = device.Asset;
            asset.Lastseen = dbTime;
            asset.Lasttried = dbTime;
            asset.LastSaved = dbTime;
            asset.LastChanged = dbTime;
            asset.LasttriedCredentials = string.Empty;
            asset.LastseenCredentials = string.Empty;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.ScannedBy |= ScannedBy.AzureAd;

            var hostTypesNotReplaceAssetType = new List<HostType>()
            {
                HostType.TypeNotDetectedYet,
                HostType.Printer,
                HostType.TCPIPDevice,
                HostType.NotInventoried
            };

            // The host type is replaced with Workstation only when it is missing or one of the
            // four placeholder types listed above; any other host type is kept.
            if (!asset.HostType.HasValue || hostTypesNotReplaceAssetType.Contains(asset.HostType.Value) == true)
            {
                asset.HostType = HostType.Workstation;
            }
        }

        /// <summary>
        /// Rescans one asset's Azure AD device. It needs the asset, its AzureAdObject and that
        /// object's container; if any of them is missing, it logs at Info level and returns.
        /// </summary>
        public void RescanAsset(int assetId, DateTime databaseTime)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, $"Start rescan of Azure AD asset: {assetId}", LoggingType.Internal);
            using IDbContext context = _dbContextFactory.Create();
            if (_assetRepository.FindById(assetId, context) == null)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, $"Found no asset with assetId {assetId}", LoggingType.Internal);
                return;
            }

            AzureAdObject azureAdObject = _azureAdObjectRepository.FindByAssetId(assetId, context);
            if (azureAdObject == null)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, $"Found no AzureAdObject for assetId {assetId}", LoggingType.Internal);
                return;
            }

            AzureAdContainer container = _azureAdContainerRepository.FindById(azureAdObject.AzureAdContainerId, context);
            if (container == null)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, $"Found no container for assetId {assetId}(azureAdObjectId {azureAdObject.AzureAdContainerId})", LoggingType.Internal);
                return;
            }

            RescanAzureAdDeviceAndSave(container, azureAdObject, databaseTime, context);
        }

        /// <summary>
        /// Stops when no cached targets exist, none are active, or cleanup for Azure AD is paused
        /// on this server. Otherwise it rescans once for each active target, using that target's
        /// credentials for the container's tenant, so a device can be scanned and saved more than
        /// once.
        /// </summary>
        private void RescanAzureAdDeviceAndSave(AzureAdContainer container, AzureAdObject azureAdObject, DateTime databaseTime, IDbContext context)
        {
            Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, "RescanAzureAdDeviceAndSave : " + azureAdObject.AzureAdDevice.DisplayName, LoggingType.Internal);
            IList<AzureAdScanningTarget> azureAdScanningTargets = _scanConfig.AzureAdScanningTargetCache?.CachedItems;
            if (azureAdScanningTargets == null || azureAdScanningTargets.Count == 0)
                return;

            azureAdScanningTargets = azureAdScanningTargets.Where(t => t.Active).ToList();
            if (azureAdScanningTargets.Count == 0)
                return;

            if (_scanConfig.CleanupConfigurationCache.ThisServerCachedConfiguration.AzureActiveDirectory == CleanupStatus.Pause)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Info, "Rescan/Cleanup is Paused", LoggingType.Internal);
                return;
            }

            foreach (AzureAdScanningTarget target in azureAdScanningTargets)
            {
                List<SystemCredential> credentials = GetCredentialsForAzureAdTarget(target.Id, container.TenantId);
                SetProperties(credentials, target, azureAdObject, databaseTime, context);
            }
        }

        /// <summary>
        /// A target with no credentials for the tenant is skipped. A failed scan returns null and
        /// changes nothing in the database.
        /// </summary>
        private void SetProperties(List<SystemCredential> credentials, AzureAdScanningTarget target, AzureAdObject azureAdObject, DateTime databaseTime, IDbContext context)
        {
            if (!credentials.Any())
            {
                string credsNotFound =
                    $"No credentials found for target: {target.Name} for tenant{azureAdObject.AzureAdDevice.DisplayName}. Skipping rescan";
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Debug, credsNotFound, LoggingType.Internal);
                return;
            }

            AzureAdObject scannedObject = ScanSingleAzureAdDevice(credentials, azureAdObject, databaseTime);
            if (scannedObject == null)
                return;

            AssignDatabaseIds(azureAdObject, scannedObject);
            UpdateObject(azureAdObject, context);
        }

        /// <summary>
        /// Any error in the credential check or the scan is logged with the device's AzureId and
        /// turned into null, so other targets are still tried.
        /// </summary>
        private AzureAdObject ScanSingleAzureAdDevice(List<SystemCredential> credentials, AzureAdObject azureAdObject, DateTime databaseTime)
        {
            try
            {
                MsGraphCredential msGraphCredentialToUse = GetMsGraphCredentialToUse(credentials);
                if (msGraphCredentialToUse == null)
                {
                    string credsNotValid = "No valid credentials found to scan Azure AD tenant: " + credentials[0].Username;
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, credsNotValid, LoggingType.Internal);
                    return null;
                }

                return _azureAdAgent.ScanSingleDevice(azureAdObject.AzureAdDevice.AzureId, msGraphCredentialToUse, databaseTime);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "AzureAdDevice RescanAndSave finished with error: " + azureAdObject.AzureAdDevice.AzureId + " " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
                return null;
            }
        }

        /// <summary>
        /// The scanned device takes the stored Id and AssetId and then replaces the stored device,
        /// so the update writes the new values under the existing keys.
        /// </summary>
        private static void AssignDatabaseIds(AzureAdObject databaseObject, AzureAdObject scannedObject)
        {
            scannedObject.AzureAdDevice.Id = databaseObject.AzureAdDevice.Id;
            scannedObject.AzureAdDevice.AssetId = databaseObject.AzureAdDevice.AssetId;
            databaseObject.AzureAdDevice = scannedObject.AzureAdDevice;
        }

        /// <summary>
        /// A failed update is logged and swallowed, so callers that loop over objects go on with
        /// the next one.
        /// </summary>
        private void UpdateObject(AzureAdObject azureAdObject, IDbContext context)
        {
            try
            {
                _azureAdObjectRepository.UpdateAndSave(azureAdObject, context);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "UpdateObject finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
            }
        }

        /// <summary>
        /// ScanFinished is called on the passed target even when no database row is found. The
        /// stored target gets all error messages joined by newlines, or an empty string when there
        /// were none, plus the current database time, and its ScanNow flag is cleared.
        /// </summary>
        private void SaveScanningTargetErrors(AzureAdScanResult scanResult, AzureAdScanningTarget scanningTarget)
        {
            using (IDbContext context = _dbContextFactory.Create())
            {
                scanningTarget.ScanFinished();
                AzureAdScanningTarget dbScanningTarget = _azureAdScanningTargetRepository.GetByTargetId(scanningTarget.Id, context);
                if (dbScanningTarget == null)
                    return;

                dbScanningTarget.ErrorText = string.Join(Environment.NewLine, scanResult.ScanningTargetErrors);
                dbScanningTarget.LastScanned = _dateTimeService.GetDatabaseDateTime();
                dbScanningTarget.ScanNow = false;
                _azureAdScanningTargetRepository.UpdateAndSave(dbScanningTarget, context);
            }
        }

        /// <summary>
        /// Uses only cached targets with ScanContainers set. Stored users are grouped by tenant,
        /// all users of each tenant with a working credential are scanned, and the stored users are
        /// matched to the scanned ones by AzureId and saved. Errors are logged and rethrown.
        /// </summary>
        public void RefreshAzureAdUserDetails()
        {
            try
            {
                IList<AzureAdScanningTarget> azureAdScanningTargets = _scanConfig.AzureAdScanningTargetCache?.CachedItems;
                if (azureAdScanningTargets == null || azureAdScanningTargets.Count == 0)
                    return;

                azureAdScanningTargets = azureAdScanningTargets.Where(t => t.ScanContainers).ToList();
                if (azureAdScanningTargets.Count == 0)
                    return;

                List<AzureAdObject> adObjects = GetAzureAdUsers();
                List<Guid> tenantIds = adObjects.Select(a => a.AzureAdContainer.TenantId).Distinct().ToList();
                var scannedObjects = new List<AzureAdObject>();
                // A null target leaves TargetLastScanDateTime null in the properties used for
                // these scans.
                AzureAdScanningProperties scanningProperties = CreateScanningProperties(null);
                foreach (Guid tenantId in tenantIds)
                {
                    MsGraphCredential msGraphCredential = GetMsGraphCredential(azureAdScanningTargets, tenantId);
                    if (msGraphCredential == null)
                    {
                        string credsNotValid = $"No valid credentials found to scan Azure AD tenant: {tenantId}";
                        Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, credsNotValid, LoggingType.Internal);
                        continue;
                    }

                    List<AzureAdUser> scannedUsers = _azureAdAgent.ScanAllUsers(msGraphCredential, scanningProperties);
                    scannedObjects.AddRange(AssignUserProperties(adObjects, scannedUsers));
                }

                Save(scannedObjects);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "AzureAdDevice RefreshAzureAdUserDetails finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
                throw;
            }
        }

        /// <summary>
        /// Deletes stored users whose AzureId is missing from their tenant's scan. Only cached
        /// targets with ScanUsers set supply credentials. A tenant with no working credential is
        /// skipped, so its users are never removed for being missing.
        /// </summary>
        public void RemoveNotFoundAzureAdUsers()
        {
            IList<AzureAdScanningTarget> azureAdScanningTargets = _scanConfig.AzureAdScanningTargetCache?.CachedItems;
            if (azureAdScanningTargets == null || azureAdScanningTargets.Count == 0)
                return;

            azureAdScanningTargets = azureAdScanningTargets.Where(t => t.ScanUsers).ToList();
            if (azureAdScanningTargets.Count == 0)
                return;

            List<AzureAdObject> adObjects = GetAzureAdUsers();
            List<Guid> tenantIds = adObjects.Select(a => a.AzureAdContainer.TenantId).Distinct().ToList();
            var notFoundObjects = new List<AzureAdObject>();
            AzureAdScanningProperties scanningProperties = CreateScanningProperties(null);
            foreach (Guid tenantId in tenantIds)
            {
                MsGraphCredential msGraphCredential = GetMsGraphCredential(azureAdScanningTargets, tenantId);
                if (msGraphCredential == null)
                {
                    string credsNotValid = $"No valid credentials found to scan Azure AD tenant: {tenantId}";
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, credsNotValid, LoggingType.Internal);
                    continue;
                }

                List<AzureAdUser> scannedUsers = _azureAdAgent.ScanAllUsers(msGraphCredential, scanningProperties);
                // adObjects holds users of all tenants, and each scan only covers one tenant, so
                // only the users of this tenant are checked against its scan.
                notFoundObjects.AddRange(GetAdObjectsNotFoundInScan(adObjects.Where(a => a.AzureAdContainer.TenantId == tenantId).ToList(), scannedUsers));
            }

            RemoveObjects(notFoundObjects);
        }

        /// <summary>
        /// Same flow as for users, for groups and targets with ScanGroups set. Groups are scanned
        /// without scanning properties.
        /// </summary>
        public void RemoveNotFoundAzureAdGroups()
        {
            IList<AzureAdScanningTarget> azureAdScanningTargets = _scanConfig.AzureAdScanningTargetCache?.CachedItems;
            if (azureAdScanningTargets == null || azureAdScanningTargets.Count == 0)
                return;

            azureAdScanningTargets = azureAdScanningTargets.Where(t => t.ScanGroups).ToList();
            if (azureAdScanningTargets.Count == 0)
                return;

            List<AzureAdObject> adObjects = GetAzureAdGroups();
            List<Guid> tenantIds = adObjects.Select(a => a.AzureAdContainer.TenantId).Distinct().ToList();
            var notFoundObjects = new List<AzureAdObject>();
            foreach (Guid tenantId in tenantIds)
            {
                MsGraphCredential msGraphCredential = GetMsGraphCredential(azureAdScanningTargets, tenantId);
                if (msGraphCredential == null)
                {
                    string credsNotValid = $"No valid credentials found to scan Azure AD tenant: {tenantId}";
                    Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, credsNotValid, LoggingType.Internal);
                    continue;
                }

                List<AzureAdGroup> scannedGroups = _azureAdAgent.ScanAllGroups(msGraphCredential);
                notFoundObjects.AddRange(GetAdObjectsNotFoundInScan(adObjects.Where(a => a.AzureAdContainer.TenantId == tenantId).ToList(), scannedGroups));
            }

            RemoveObjects(notFoundObjects);
        }

        /// <summary>
        /// Removes stored users whose AccountEnabled compares equal to false, with no call to
        /// Graph. Errors are logged and rethrown.
        /// </summary>
        public void RemoveDisabledAzureAdUsers()
        {
            try
            {
                List<AzureAdObject> objects = GetAzureAdUsers().Where(a => a.AzureAdUser.AccountEnabled == false).ToList();
                RemoveObjects(objects);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "AzureAdDevice RemoveDisabledAzureAdUsers finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
                throw;
            }
        }

        /// <summary>
        /// All stored device objects are loaded and then filtered in memory. The pattern match
        /// leaves out devices with no AssetId, so only devices whose AssetId is in the list are
        /// removed.
        /// </summary>
        public void DeleteAzureAdDevices(List<int> assetIds)
        {
            try
            {
                using (IDbContext context = _dbContextFactory.Create())
                {
                    List<AzureAdObject> deviceObjects = _azureAdObjectRepository.GetAllAdObjectsDevices(context).Where(o => o.AzureAdDevice.AssetId is int assetId && assetIds.Contains(assetId)).ToList();
                    RemoveObjects(deviceObjects);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "AzureAdDevice DeleteAzureAdDevices finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
                throw;
            }
        }

        /// <summary>
        /// ScanDisabledAzureAdUsers comes from this server's cached settings, and DatabaseTime is
        /// read fresh on each call.
        /// </summary>
        private AzureAdScanningProperties CreateScanningProperties(AzureAdScanningTarget scanningTarget)
        {
            var scanningProperties = new AzureAdScanningProperties()
            {
                ScanDisabledAzureAdUsers = _scanConfig.TsysAsServersCache.ThisServer.ScanDisabledAzureAdUsers,
                DatabaseTime = _dateTimeService.GetDatabaseDateTime(),
                TargetLastScanDateTime = scanningTarget?.LastScanned,
            };
            return scanningProperties;
        }

        /// <summary>
        /// All removals share one context. An empty list returns before the container cleanup runs.
        /// </summary>
        private void RemoveObjects(List<AzureAdObject> adObjects)
        {
            using (IDbContext context = _dbContextFactory.Create())
            {
                if (!adObjects.Any())
                {
                    return;
                }

                foreach (AzureAdObject adObject in adObjects)
                {
                    RemoveObject(adObject, context);
                }

                DeleteEmptyContainers(context);
            }
        }

        /// <summary>
        /// Deletes every container the repository reports as empty and saves after each delete.
        /// </summary>
        private void DeleteEmptyContainers(IDbContext context)
        {
            foreach (AzureAdContainer azureAdContainer in _azureAdContainerRepository.GetEmptyAzureAdContainers(context))
            {
                _azureAdContainerRepository.RemoveBy(t => t.Id == azureAdContainer.Id, context);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Memberships in which the object is either the parent or the child are removed first,
        /// then the object, and both are saved together. A failure is logged, so the remaining
        /// objects are still processed.
        /// </summary>
        private void RemoveObject(AzureAdObject currentObject, IDbContext context)
        {
            try
            {
                IList<AzureAdGroupMembership> memberships = _azureAdGroupMembershipRepository.FindBy(m => m.AzureAdChildObjectId == currentObject.Id || m.AzureAdParentObjectId == currentObject.Id, context);
                if (memberships.Count > 0)
                {
                    _azureAdGroupMembershipRepository.RemoveMultiple(memberships, context);
                }

                _azureAdObjectRepository.RemoveNoSave(currentObject, context);
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AzureActiveDirectoryScanManager, LogLevel.Warn, ex, "RemoveObject finished with error: " + ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Internal);
            }
        }

        /// <summary>
        /// Checks each stored user against the scan by AzureId with a linear search. For example,
        /// with three stored users and a scan that holds two of them, the third is returned.
        /// </summary>
        private static IEnumerable<AzureAdObject> GetAdObjectsNotFoundInScan(List<AzureAdObject> adObjects, List<AzureAdUser> scannedUsers)
        {
            var notFoundObjects = new List<AzureAdObject>();
            foreach (AzureAdObject adObject in adObjects)
            {
                if (scannedUsers.FirstOrDefault(u => u.AzureId == adObject.AzureAdUser.AzureId) == null)
                {
                    notFoundObjects.Add(adObject);
                }
            }

            return notFoundObjects;
        }

        /// <summary>
        /// Same check for groups. The parameter named scannedUsers holds the scanned groups.
        /// </summary>
        private static IEnumerable<AzureAdObject> GetAdObjectsNotFoundInScan(List<AzureAdObject> adObjects, List<AzureAdGroup> scannedUsers)
        {
            var notFoundObjects = new List<AzureAdObject>();
            foreach (AzureAdObject adObject in adObjects)
            {
                if (scannedUsers.FirstOrDefault(u => u.AzureId == adObject.AzureAdGroup.AzureId) == null)
                {
                    notFoundObjects.Add(adObject);
                }
            }

            return notFoundObjects;
        }

        /// <summary>
        /// Goes through the targets in order. A target with no credentials for the tenant is
        /// skipped, and the first credential that passes the check is used. Returns null when no
        /// target gives a working credential.
        /// </summary>
        private MsGraphCredential GetMsGraphCredential(IEnumerable<AzureAdScanningTarget> azureAdScanningTargets, Guid tenantId)
        {
            MsGraphCredential msGraphCredentialToUse = null;
            foreach (AzureAdScanningTarget target in azureAdScanningTargets)
            {
                List<SystemCredential> list = GetCredentialsForAzureAdTarget(target.Id, tenantId);
                if (!list.Any())
                {
                    continue;
                }

                msGraphCredentialToUse = GetMsGraphCredentialToUse(list);
                if (msGraphCredentialToUse != null)
                {
                    break;
                }
            }

            return msGraphCredentialToUse;
        }

        private List<AzureAdObject> GetAzureAdDevices()
        {
            using IDbContext dbContext = _dbContextFactory.Create();
            return _azureAdObjectRepository.GetAllAdObjectsDevices(dbContext);
        }

        /// <summary>
        /// The context is disposed on return, so later updates to these objects go through other
        /// contexts.
        /// </summary>
        private List<AzureAdObject> GetAzureAdUsers()
        {
            using IDbContext dbContext = _dbContextFactory.Create();
            return _azureAdObjectRepository.GetAllAdObjectsUsers(dbContext);
        }

        private List<AzureAdObject> GetAzureAdGroups()
        {
            using IDbContext dbContext = _dbContextFactory.Create();
            return _azureAdObjectRepository.GetAllAdObjectsGroups(dbContext);
        }

        private static IEnumerable<AzureAdObject> AssignDeviceProperties(IReadOnlyCollection<AzureAdObject> databaseObjects, IReadOnlyCollection<AzureAdDevice> scannedDevices)
        {
            foreach (AzureAdObject databaseObject in databaseObjects)
            {
                AzureAdDevice device = scannedDevices.FirstOrDefault(u => u.AzureId == databaseObject.AzureAdDevice.AzureId);
                if (device != null)
                {
                    device.Id = databaseObject.AzureAdDevice.Id;
                    device.AssetId = databaseObject.AzureAdDevice.AssetId;
                    databaseObject.AzureAdDevice = device;
                }
            }

            return databaseObjects;
        }

        /// <summary>
        /// A matched scanned user takes the stored Id and replaces the stored user. Unmatched
        /// stored users are kept as they are, and the whole input collection is returned.
        /// </summary>
        private static IEnumerable<AzureAdObject> AssignUserProperties(IReadOnlyCollection<AzureAdObject> databaseObjects, IReadOnlyCollection<AzureAdUser> scannedUsers)
        {
            foreach (AzureAdObject databaseObject in databaseObjects)
            {
                AzureAdUser azureAdUser = scannedUsers.FirstOrDefault(u => u.AzureId == databaseObject.AzureAdUser.AzureId);
                if (azureAdUser != null)
                {
                    azureAdUser.Id = databaseObject.AzureAdUser.Id;
                    databaseObject.AzureAdUser = azureAdUser;
                }
            }

            return databaseObjects;
        }

        /// <summary>
        /// Each object is updated on its own through UpdateObject, so one failure does not stop the
        /// others.
        /// </summary>
        private void Save(IReadOnlyCollection<AzureAdObject> adObjects)
        {
            using IDbContext context = _dbContextFactory.Create();
            if (adObjects == null || !adObjects.Any())
            {
                return;
            }

            foreach (AzureAdObject adObject in adObjects)
            {
                UpdateObject(adObject, context);
            }
        }

        /// <summary>
        /// Gets the target's credentials from the credential manager, keeps only those for the
        /// tenant, and converts them to SystemCredentials.
        /// </summary>
        private List<SystemCredential> GetCredentialsForAzureAdTarget(int targetId, Guid tenantId)
        {
            return _scanConfig.CredentialManager.GetCredentialsForAzureAdTarget(targetId)
                .Where(c => c.TenantId == tenantId)
                .Select(c => c.ToSystemCredential())
                .ToList();
        }
    }
}
