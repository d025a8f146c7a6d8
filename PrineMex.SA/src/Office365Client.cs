/*
 * Scans an Office 365 tenant by running PowerShell scripts in a hosted runspace and mapping the
 * returned objects onto domain models for one organization. PerformPrerequisites is a separate
 * check that runs environment, reboot and prerequisite scripts and reports their error text.
 * ScanOffice365 creates a runspace, initializes modules and connects with the first credential
 * that produces no connection errors; PerformOffice365Scanning then fills the organization section
 * by section, and most Get methods run one script and copy members by case-insensitive name. The
 * organization is passed by reference through retries, so a retry after a transient connection
 * exception only scans the sections that are still empty. The initialization and connection
 * helpers clear the error stream and command list so the next script on the same instance starts
 * clean.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Reflection;
using System.Threading;
using Ralvorix.PowerShell;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.PowerShell;

namespace PrineMex.SA;

/// <summary>
/// Office 365 scanning client
/// </summary>
[System.CLSCompliant(false)]
public class Office365Client : PowershellClient, IOffice365Client
{
    /// <summary>
    /// Clock used to measure how long ScanOffice365 has been retrying transient connection
    /// exceptions.
    /// </summary>
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// Supplies the proxy settings that are copied into runspace variables before the prerequisite
    /// and connection scripts run.
    /// </summary>
    private readonly IClientProxySettingsProvider _clientProxySettingsProvider;
    /// <summary>
    /// Creates the HTTP client used only to probe the login endpoint after the prerequisites script
    /// reports errors.
    /// </summary>
    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Model types whose writable properties are looked up by reflection and filled from PowerShell
    /// members with matching names.
    /// </summary>
    private static readonly Type _assPlanType = typeof(Office365AssignedPlan);
    private static readonly Type _orgType = typeof(Office365Organization);
    private static readonly Type _domainType = typeof(Office365Domain);
    private static readonly Type _usrType = typeof(Office365User);
    private static readonly Type _mailboxType = typeof(Office365Mailbox);
    private static readonly Type _groupType = typeof(Office365Group);
    private static readonly Type _mobileDevice = typeof(Office365ActiveSyncDevice);
    /// <summary>
    /// Default scan timeout in seconds (1800 = 30 minutes). It is passed to each data-collecting
    /// script invocation unless the app setting overrides it.
    /// </summary>
    private static readonly int _defaultPowershellTimeout = 1800;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="dateTimeService"></param>
    /// <param name="clientProxySettingsProvider"></param>
    /// <param name="httpClientFactory"></param>
    public Office365Client(IDateTimeService dateTimeService, IClientProxySettingsProvider clientProxySettingsProvider, IHttpClientFactory httpClientFactory)
    {
        // Each dependency is required, so a null argument fails construction at once rather than
        // during a scan.
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
        _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
    }

    /// <summary>
    /// Perform a prerequisites check to see if a connection to Microsoft Graph is future proof.
    /// </summary>
    /// <returns>Returns a <see cref="Office365PrerequisitesResult" /> object with potential errors...</returns>
    public Office365PrerequisitesResult PerformPrerequisites()
    {
        // Holds the current error text. Every error path truncates it to 3500 characters before
        // adding it to the result.
        var fullError = string.Empty;
        var result = new Office365PrerequisitesResult();
        // One instance runs all checks in sequence, so its error stream accumulates across scripts
        // until it is inspected.
        var instance = PrineMex.Utilities.PowerShell.PowerShell.Create();
        try
        {            
            // The environment check and the reboot check both run before the stream is inspected,
            // so an error from either one stops the method at the next test.
            PowershellClient.RunScript(instance, Office365Scripts.PowershellCheck);
            PowershellClient.RunScriptAndCommand(instance, Office365Scripts.RebootCheckFunction, Office365Scripts.RebootCheckCall);
            // Any error record here is treated as a pending reboot. The result is returned with
            // Success left false, and the prerequisites script never runs.
            if (instance.Streams.Error.Count > 0)
            {
                fullError = string.Join(Environment.NewLine, instance.Streams.Error.ToList());
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Reboot required:" + Environment.NewLine + fullError);
                // Keeps at most 3500 characters. A 5000-character joined error becomes its first
                // 3500 characters, and a 200-character one is kept whole.
                result.Errors.Add(fullError[..Math.Min(fullError.Length, 3500)]);
                return result;
            }
            // Proxy variables are placed in the runspace before the prerequisites script runs on
            // it.
            ConfigModuleLocationAndPath(instance);
            PowershellClient.RunScript(instance, Office365Scripts.Prerequisites);
            // The stream was empty after the earlier checks, so any errors seen here come from the
            // prerequisites script.
            if (instance.Streams.Error.Count > 0)
            {
                // The login endpoint is probed to tell a reachability failure apart from other
                // prerequisite failures.
                try
                {
                    // If the request completes without throwing, only a debug note is logged and
                    // the script errors are reported below.
                    using var httpClient = _httpClientFactory.CreateClient();
                    using var response = httpClient.Get("https://login.microsoftonline.com");
                    Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "We need more scanning datacenter IP addresses for logins, see below errors for more detail.");
                }
                catch (WebException)
                {
                    // A WebException from the probe becomes the only reported error and replaces
                    // the script errors in the result.
                    fullError = "We need more scanning datacenter IP addresses for connecting to https://login.microsoftonline.com";
                    Logger.LogSection(LogSection.Scanning, LogLevel.Debug, fullError);
                    result.Errors.Add(fullError[..Math.Min(fullError.Length, 3500)]);
                    return result;
                }
                catch (Exception ex)
                {
                    // Any other probe failure is only logged. Control falls through, and the
                    // prerequisites script errors are reported as usual.
                    Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Exception checking https://login.microsoftonline.com :{Environment.NewLine}" + ex.Message);
                }

                fullError = $"Errors:{Environment.NewLine}{string.Join(Environment.NewLine, instance.Streams.Error.ToList())}";
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, fullError);
                result.Errors.Add(fullError[..Math.Min(fullError.Length, 3500)]);
                return result;
            }
        }
        finally
        {
            // Runs on every path, including the early returns above.
            instance?.Dispose();
        }
        // Reached only when neither error check fired.
        result.Success = true;
        return result;
    }

    /// <summary>
    /// Perform Office 365 scanning
    /// </summary>
    /// <param name="credentials"></param>
    /// <param name="scanServer"></param>
    /// <returns></returns>
    public Office365ScanResult ScanOffice365(List<SystemCredential> credentials, string scanServer)
    {
        var office365ScanResult = new Office365ScanResult();
        var error = string.Empty;
        // An empty credential list ends the scan before any runspace is created. The result then
        // holds one target error and no organization.
        if (credentials.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "No credentials configured.");
            office365ScanResult.ScanningTargetErrors.Add("No credentials configured for Office 365 scanning.");
            return office365ScanResult;
        }
        // The configured value is in minutes and is converted to seconds: "45" gives 2700. A
        // missing, non-numeric, zero or negative value keeps the 1800-second default.
        var scanTimeoutSec = _defaultPowershellTimeout;
        if (ConfigurationManager.AppSettings[AppSettingsKeys.OfficeScanTimeout] is not null &&
            int.TryParse(ConfigurationManager.AppSettings[AppSettingsKeys.OfficeScanTimeout], out var confiuredTimeout) &&
            confiuredTimeout > 0)
        {
            scanTimeoutSec = confiuredTimeout * 60;
        }
        // Start of the retry window. Connection exceptions are retried only while less than five
        // minutes have passed since this moment.
        var startTime = _dateTimeService.GetUtcDateTime();
        // Shared across retries and filled in place by PerformOffice365Scanning, so a retry
        // continues with the sections that are still empty.
        Office365Organization? organization = null;
        var performConnect = false;
        var errors = new List<string>();
        var connectionErrors = new List<string>();
        // Zero means no credential has connected yet, so every credential may be tried. After a
        // credential with a positive Id connects, this holds that Id, and later passes and retries
        // are limited to that credential.
        var credentialId = 0;

        // Each pass builds a fresh runspace, so a retry reconnects from scratch but keeps the
        // partly filled organization.
        do
        {
            try
            {
                using var instance = PrineMex.Utilities.PowerShell.PowerShell.Create();
                // Module initialization errors stop the whole scan before any credential is tried,
                // and are recorded both as an Error and as a target error.
                errors = ConfigModuleLocationAndPath(office365ScanResult, instance, scanServer);
                if (errors.Count > 0)
                {
                    var errorString = string.Join("<br />", errors);
                    office365ScanResult.Errors.Add(new Error(ScanningErrorType.UnknownError, $"Unexpected scanning issue:{errorString}", scanServer));
                    office365ScanResult.ScanningTargetErrors.Add(errorString);
                    break;
                }
                foreach (var credential in credentials)
                {
                    // While credentialId is 0, credentials are attempted in list order. Once one
                    // connects, the rest of the list is skipped in this pass and in any retry.
                    if (credentialId <= 0 || credentialId == credential.Id)
                    {
                        // A blank username or password is recorded as a target error, and that
                        // credential is skipped without a connection attempt.
                        if (string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password))
                        {
                            error = $"Credential {credential.Name} username or password is empty.";
                            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Office 365 service scan failed. " + error);
                            office365ScanResult.ScanningTargetErrors.Add(error[..Math.Min(error.Length, 3500)]);
                            continue;
                        }
                        // An empty error list means the connection succeeded and the runspace is
                        // ready for the data scripts.
                        connectionErrors = PerformOffice365Connections(office365ScanResult, instance, credential, scanServer);
                        if (connectionErrors.Count == 0)
                        {
                            credentialId = credential.Id;
                            // Scanning runs right after the connect, on the same runspace, and
                            // fills the shared organization.
                            PerformOffice365Scanning(instance, scanTimeoutSec, ref organization);
                        }
                        else
                        {
                            // If any connection error mentions profile.xml, all connection errors
                            // are reported in full, joined by newlines.
                            if (connectionErrors.Any(connectionError => connectionError.Contains("profile.xml")))
                            {
                                office365ScanResult.ScanningTargetErrors.Add(string.Join(Environment.NewLine, connectionErrors));
                            }
                            else
                            {
                                // Otherwise only the first error containing "ErrorDetails : " is
                                // used, cut down to that header line plus the line after it.
                                var errorPart = connectionErrors.FirstOrDefault(x => x.IndexOf("ErrorDetails : ", StringComparison.OrdinalIgnoreCase) >= 0);
                                if (!string.IsNullOrEmpty(errorPart))
                                {
                                    var startIndex = errorPart.IndexOf("ErrorDetails : ", StringComparison.OrdinalIgnoreCase);
                                    var trimmedErrorPart = errorPart[startIndex..];
                                    // Example with a "\n" newline: for "ErrorDetails :
                                    // bad\nmore\nrest", firstNewLine is 19 and lastNewLine is 24,
                                    // keeping "ErrorDetails : bad\nmore\n". With a two-character
                                    // newline, the cut falls between its two characters. Text with
                                    // no newline yields 0 for both indexes and adds an empty
                                    // entry.
                                    var firstNewLine = trimmedErrorPart.IndexOf(Environment.NewLine, StringComparison.Ordinal) + 1;
                                    // When there is no second newline, IndexOf returns -1 and
                                    // lastNewLine becomes 0. Math.Max then falls back to
                                    // firstNewLine, keeping only the header line.
                                    var lastNewLine = trimmedErrorPart.Length > firstNewLine ? trimmedErrorPart.IndexOf(Environment.NewLine, firstNewLine, StringComparison.Ordinal) + 1 : firstNewLine;
                                    office365ScanResult.ScanningTargetErrors.Add(trimmedErrorPart[..Math.Max(lastNewLine, firstNewLine)]);
                                }
                                else
                                {
                                    // When no error has ErrorDetails text, a generic message
                                    // naming the credential is reported instead.
                                    office365ScanResult.ScanningTargetErrors.Add($"ErrorDetails : Couldn't connect with credential {credential.Name}.");
                                }
                            }
                        }
                        // Reset after each attempted credential, so a pass that finishes without
                        // an exception does not loop again.
                        performConnect = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only these exact exception types, not subclasses, are treated as transient build
                // or connect failures that can be retried.
                if (ex.GetType() == typeof(CmdletInvocationException) || ex.GetType() == typeof(MethodInvocationException))
                {
                    var elapsed = _dateTimeService.GetUtcDateTime() - startTime;
                    // Within the first five minutes, the pass repeats after a five-second pause.
                    // At 4 minutes 58 seconds, one more try is still allowed.
                    if (elapsed.TotalMinutes < 5)
                    {
                        performConnect = true;
                        Thread.Sleep(5 * 1000);
                        // A continue in a do-while jumps to the while test, which sees
                        // performConnect as true and starts a new pass.
                        continue;
                    }
                    // After five minutes the timeout message is added, and the same exception is
                    // also recorded below as an unknown error.
                    office365ScanResult.ScanningTargetErrors.Add("Timed out waiting for graph to build or connect, try scanning again in a few minutes.");
                }
                // Every exception that is not retried ends the loop. It is stored as an
                // UnknownError of at most 3500 characters.
                error = $"Unexpected sevice scanning issue:{ex}";
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Office 365 service scan failed. " + error);
                office365ScanResult.Errors.Add(new Error(ScanningErrorType.UnknownError, error[..Math.Min(error.Length, 3500)], scanServer));
                performConnect = false;
            }
        } while (performConnect);

        // A null organization means no credential connected or the organization script returned
        // nothing.
        if (organization is null)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "The organization is empty, we could not scan Office 365");
            // "Organization was empty." is added only if no more specific target error was
            // recorded.
            if (office365ScanResult.ScanningTargetErrors.Count == 0)
            {
                office365ScanResult.ScanningTargetErrors.Add("Organization was empty.");
            }            
        }
        else
        {
            office365ScanResult.Organizations.Add(organization);
        }

        return office365ScanResult;
    }

    /// <summary>
    /// Fills the organization in a fixed order and scans each section only while it is empty, so a
    /// retry does not fetch a non-empty section again. Licenses come before users because GetUsers
    /// adds each user to its matching license. Users come before administrators and groups, because
    /// those link to the existing user objects. If the organization script returns nothing, the
    /// method returns with the reference still null.
    /// </summary>
    private static void PerformOffice365Scanning(IPowerShell instance, int timeout, ref Office365Organization? organization)
    {
        if (organization is null)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Organization");
            organization = GetOrganization(instance);
            if (organization is not null)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Organization {organization.Displayname}, tenantId: {organization.TenantId}");
            }
            else
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Organisation scan failed, returning.");
                return;
            }
        }
        if (organization.Domains.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Domains");
            organization.Domains = GetDomains(instance, timeout);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Domains amount: " + organization.Domains.Count);
        }
        if (organization.Licenses.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Licenses");
            var list = GetLicenses(instance, timeout);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Licenses amount: " + list.Count);
            organization.Licenses = list;
        }
        if (organization.Users.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Users");
            // The organization's own license list is passed, so user assignments are added to the
            // license objects already stored on the organization.
            var license = organization.Licenses;
            var users = GetUsers(instance, timeout, ref license);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Users amount: " + users.Count);
            organization.Users = users;
            // Appends every user's assigned plans to the tenant list, after the organization's own
            // plans from GetOrganization.
            AssignAssignedPlansToTenant(organization);
        }
        // Runs whenever no user is flagged as a global administrator, including on a retry where
        // the earlier lookup matched no one.
        if (!organization.Users.Any(x => x?.IsGlobalAdministrator == true))
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Administrator Users");
            var users = organization.Users;
            // The returned count is the number of objects the script returned, not the number of
            // users flagged.
            var count = GetAdministratorUsers(instance, timeout, ref users);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Administrator Users amount: " + count);
        }
        if (organization.Groups.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Groups");
            var users = organization.Users;
            organization.Groups = GetGroups(instance, timeout, ref users);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Groups amount: " + organization.Groups.Count);
        }
        if (organization.Mailboxes.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Mailboxes");
            organization.Mailboxes = GetMailboxes(instance, timeout);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Mailboxes amount: " + organization.Mailboxes.Count);
        }       
        if (organization.ActiveSyncDevices.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Mobile Devices");
            organization.ActiveSyncDevices = GetMobileDevices(instance, timeout);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Mobile Devices amount: " + organization.ActiveSyncDevices.Count);
        }
        if (organization.Contacts.Count == 0)
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning Contacts");
            organization.Contacts = GetContacts(instance, timeout);
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Contacts amount: " + organization.Contacts.Count);
        }
    }

    private static void AssignAssignedPlansToTenant(Office365Organization organization)
    {
        // Plans are appended without deduplication, so two users holding the same plan contribute
        // two entries.
        foreach (var user in organization.Users)
        {
            foreach (var assignedPlan in user.AssignedPlans)
            {
                organization.AssignedPlans.Add(assignedPlan);
            }
        }
    }

    /// <summary>
    /// Builds the organization from the first object the organization script returns. Further
    /// objects are ignored, and an empty result gives null.
    /// </summary>
    private static Office365Organization? GetOrganization(IPowerShell instance)
    {
        instance = PowershellClient.AddScript(instance, Office365Scripts.Organization);
        var objects = instance.Invoke().ToList();

        if (!objects.Any())
        {
            return null;
        }

        var organization = new Office365Organization();

        try
        {
            var writeableProperties = GetPropertiesForType(_orgType);
            foreach (var writeableProperty in writeableProperties)
            {
                if (!string.Equals(writeableProperty.Name, "ObjectId", StringComparison.InvariantCultureIgnoreCase))
                {
                    var propertyName = writeableProperty.Name.ToLower();
                    // Names are lower-cased first, so the switch cases match lower-case text.
                    // Three properties read differently named members (for example, Language reads
                    // PreferredLanguage); all others use their own name.
                    propertyName = propertyName switch
                    {
                        "language" => "PreferredLanguage",
                        "companylastdirsyncttime" => "CompanyLastDirSyncTime",
                        "lastdirsynctime" => "LastDirSyncTime",
                        _ => propertyName
                    };
                    // The member lookup ignores case, so the lower-cased name still finds
                    // mixed-case members.
                    var member = objects[0].Members.FirstOrDefault(member => string.Equals(member.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                    var value = member?.Value;
                    // A null or missing member leaves the property at its default. A failing
                    // conversion is logged, and only that property is lost.
                    if (value is not null)
                    {
                        try
                        {
                            SetPropertyData(writeableProperty, organization, value);
                        }
                        catch (Exception exception)
                        {
                            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Error setting property info for {writeableProperty.Name} property with name {organization.GetType().Name}: {exception.Message}");
                        }
                    }
                }
            }
            // Reads the organization's own assigned plans. Users' plans are appended later by
            // AssignAssignedPlansToTenant.
            organization.AssignedPlans = GetAssignedPlansFromPsObject(objects[0]);
        }
        catch (Exception ex)
        {
            // Even after this failure, the partly filled organization is returned rather than
            // null.
            Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning organization:{Environment.NewLine}" + ex.Message);
        }
        return organization;
    }

    private static List<Office365Domain> GetDomains(IPowerShell instance, int timeout)
    {
        var objects = new List<Office365Domain>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Domains);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Domains.").ToList();
        var writeableProperties = GetPropertiesForType(_domainType);
        foreach (var psObject in psObjects)
        {
            try
            {
                // DomainName starts as an empty string, so a domain without that member still has
                // a non-null name.
                var domain = new Office365Domain
                {
                    DomainName = string.Empty
                };
                foreach (var writeableProperty in writeableProperties)
                {
                    if (!string.Equals(writeableProperty.Name, "AssignedPlans", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A property named AssignedPlan reads the "assignedplans" member. Every
                        // other property reads the member with its own lower-cased name.
                        var propertyName = writeableProperty.Name.ToLower() == "assignedplan" ? "assignedplans" : writeableProperty.Name.ToLower();
                        var value = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, propertyName, StringComparison.OrdinalIgnoreCase))?.Value;
                        if (value is not null)
                        {
                            if (string.Equals(propertyName, "supportedservices", StringComparison.OrdinalIgnoreCase))
                            {
                                // The supported services list is flattened with ';', so ["A","B"]
                                // becomes "A;B". The cast sits outside the inner try, so a value
                                // that is not a List<string> goes to the outer catch and the whole
                                // domain is dropped.
                                writeableProperty.SetValue(domain, string.Join(";", (List<string>)value), null);
                                continue;
                            }
                            try
                            {
                                SetPropertyData(writeableProperty, domain, value);
                            }
                            catch (Exception exception)
                            {
                                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Error setting property info for {writeableProperty.Name} property with name {domain.GetType().Name}: {exception.Message}");
                            }
                        }
                    }
                }
                objects.Add(domain);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning domains:{Environment.NewLine}" + ex.Message);
            }
        }
        return objects;
    }

    /// <summary>
    /// Maps each user object, links it to the licenses in the supplied list, reads its assigned
    /// plans, and then merges extra data from a second script. A user whose mapping throws outside
    /// the inner catches is left out.
    /// </summary>
    private static List<Office365User> GetUsers(IPowerShell instance, int timeout, ref List<Office365License> licences)
    {
        var objects = new List<Office365User>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Users);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Users.").ToList();
        var writeableProperties = GetPropertiesForType(_usrType);
        foreach (var psObject in psObjects)
        {
            var user = new Office365User();
            try
            {
                //set all props
                foreach (var writeableProperty in writeableProperties)
                {
                    // Both names are excluded from the member copy. Assigned plans are read from
                    // their own member after it.
                    if (!string.Equals(writeableProperty.Name, "AssignedPlans", StringComparison.InvariantCultureIgnoreCase) &&
                        !string.Equals(writeableProperty.Name, "ObjectId", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var propertyName = writeableProperty.Name.ToLower();
                        var value = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, propertyName, StringComparison.OrdinalIgnoreCase))?.Value;
                        if (value is not null)
                        {
                            try
                            {
                                // Phone numbers are joined with ';'. Here the cast is inside the
                                // inner try, so a wrong type loses only that property.
                                if (string.Equals(propertyName, "businessPhones", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    writeableProperty.SetValue(user, string.Join(";", (List<string>)value), null);
                                }
                                else
                                {
                                    SetPropertyData(writeableProperty, user, value);
                                }
                            }
                            catch (Exception exception)
                            {
                                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Error setting property info for {writeableProperty.Name} property with name {user.GetType().Name}: {exception.Message}");
                            }
                        }
                    }
                }

                //get license assignments
                try
                {
                    var skuAssign = psObject.Members.FirstOrDefault(x => string.Equals(x.Name, "assignedlicenses", StringComparison.OrdinalIgnoreCase))?.Value;
                    if (skuAssign is not null)
                    {
                        // Each assignment must expose a public skuId property, read by reflection.
                        // If it is missing, the throw skips the remaining license and plan work
                        // for this user, but the user is still added.
                        foreach (var sku in (IEnumerable<object>)skuAssign)
                        {
                            var skuId = sku?.GetType().GetProperty("skuId").GetValue(sku, null);
                            if (skuId is not null)
                            {
                                // SkuIds are compared as text, and an id with no matching license
                                // is ignored.
                                var licenseObject = licences.Find(x => x.SkuId.ToString() == skuId.ToString());
                                licenseObject?.Users.Add(user);
                            }
                        }
                    }
                    user.AssignedPlans = GetAssignedPlansFromPsObject(psObject);
                    // IsLicensed follows assigned plans, not license assignments: a user linked to
                    // a license but with no assigned plans is marked unlicensed.
                    user.IsLicensed = user.AssignedPlans.Count > 0;
                }
                catch (Exception exception)
                {
                    Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning licenses for user:{Environment.NewLine}" + exception.Message);
                }

                objects.Add(user);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning user:{Environment.NewLine}" + ex.Message);
            }
        }
        // Runs after all users are built, because it matches its results to them by
        // UserPrincipalName.
        AddExtraUserData(instance, timeout, ref objects);
        return objects;
    }

    /// <summary>
    /// A second script supplies manager, distinguished name, password-reset flag and name. Results
    /// are matched to users by exact, case-sensitive UserPrincipalName; objects without a upn or
    /// with no matching user are ignored.
    /// </summary>
    private static void AddExtraUserData(IPowerShell instance, int timeout, ref List<Office365User> users)
    {
        instance = PowershellClient.AddScript(instance, Office365Scripts.ExtraUserData);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Extra User Data.").ToList();
        foreach (var psObject in psObjects)
        {
            try
            {
                var value = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "upn", StringComparison.OrdinalIgnoreCase))?.Value;
                var user = psObjects.FirstOrDefault(upn => string.Equals(upn.Members.FirstOrDefault(member => string.Equals(member.Name, "upn", StringComparison.OrdinalIgnoreCase))?.Value?.ToString(), value?.ToString()));
                // The manager is read from the first extra-data object carrying the same upn. An
                // absent manager becomes an empty string.
                var upn = user?.Members.FirstOrDefault(member => string.Equals(member.Name, "manager", StringComparison.OrdinalIgnoreCase))?.Value?.ToString() ?? string.Empty;
                var dn = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "distinguishedname", StringComparison.OrdinalIgnoreCase))?.Value;
                var resetPasswordOnNextLogon = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "resetpasswordonnextlogon", StringComparison.OrdinalIgnoreCase))?.Value;
                var name = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "shownname", StringComparison.OrdinalIgnoreCase))?.Value;
                if (!string.IsNullOrEmpty(value?.ToString()))
                {
                    var userObject = users.Find(upn => upn.UserPrincipalName == value.ToString());
                    if (userObject is not null)
                    {
                        userObject.ManagerUpn = upn;
                        userObject.DistinguishedName = dn?.ToString();
                        // The cast throws if the value is present but not a bool. In that case the
                        // manager and distinguished name are already set, but the flag and name
                        // are not.
                        userObject.ResetPasswordOnNextLogon = (bool?)resetPasswordOnNextLogon;
                        userObject.Name = name?.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning users extra data:{Environment.NewLine}" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Flags users listed by the administrators script. Each id is parsed as a GUID and matched
    /// against ObjectId; an unparsable id is logged and skipped.
    /// </summary>
    private static int GetAdministratorUsers(IPowerShell instance, int timeout, ref List<Office365User> users)
    {
        instance = PowershellClient.AddScript(instance, Office365Scripts.Administrators);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Administrators.").ToList();

        foreach (var psObject in psObjects)
        {
            try
            {
                var objectId = psObject.Members.FirstOrDefault(id => string.Equals(id.Name, "objectid", StringComparison.OrdinalIgnoreCase))?.Value;
                if (!string.IsNullOrEmpty(objectId?.ToString()))
                {
                    var userId = Guid.Parse(objectId.ToString());
                    var user = users.Find(x => x.ObjectId == userId);
                    if (user is not null)
                    {
                        user.IsGlobalAdministrator = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning administrators:{Environment.NewLine}" + ex.Message);
            }
        }
        return psObjects.Count;
    }

    private static List<Office365Group> GetGroups(IPowerShell instance, int timeout, ref List<Office365User> users)
    {
        var objects = new List<Office365Group>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Groups);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Groups.").ToList();
        foreach (var psObject in psObjects)
        {
            try
            {
                // Flags default to false and Users starts empty, so a group without these members
                // is still complete.
                var group = new Office365Group
                {
                    MailEnabled = false,
                    SecurityEnabled = false,
                    Users = new List<Office365User>()
                };
                // AssignedPlans is excluded from the generic member copy.
                SetPropertiesFromPsObject(group, psObject, new[] { "AssignedPlans" }, _groupType);
                var userCollection = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "members", StringComparison.OrdinalIgnoreCase))?.Value;
                if (!string.IsNullOrEmpty(userCollection?.ToString()))
                {
                    // The members text is reduced to ids: "@odata.type=#microsoft.graph.user;
                    // objectId=aaa;@odata.type=#microsoft.graph.user; objectId=bbb" becomes
                    // ["aaa","bbb"]. Entries of other member types keep their prefix and match no
                    // user.
                    var memberIds = userCollection.ToString().Replace("@odata.type=#microsoft.graph.user; objectId=", string.Empty).Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    // Matching is exact string equality against the Guid's text, and Distinct
                    // keeps each user from being added twice.
                    foreach (var foundUser in users.Where(u => memberIds.Where(x => x == u.ObjectId.ToString()).Any()).Distinct().ToList())
                    {
                        group.Users.Add(foundUser);
                    }
                }
                objects.Add(group);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning groups:{Environment.NewLine}" + ex.Message);
            }
        }
        return objects;
    }

    /// <summary>
    /// Creates one mailbox per returned object, with AssignedPlans excluded from the copy. An
    /// object that fails is logged and skipped.
    /// </summary>
    private static List<Office365Mailbox> GetMailboxes(IPowerShell instance, int timeout)
    {
        var objects = new List<Office365Mailbox>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Mailboxes);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Mailboxes.").ToList();
        foreach (var psObject in psObjects)
        {
            try
            {
                var mailbox = new Office365Mailbox();
                SetPropertiesFromPsObject(mailbox, psObject, new[] { "AssignedPlans" }, _mailboxType);
                objects.Add(mailbox);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning mailboxes:{Environment.NewLine}" + ex.Message);
            }
        }
        return objects;
    }

    /// <summary>
    /// Reads each license's fields by case-insensitive member name. A missing count falls back to
    /// "0" and parses to 0.
    /// </summary>
    private static List<Office365License> GetLicenses(IPowerShell instance, int timeout)
    {
        var objects = new List<Office365License>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Licenses);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Licenses.").ToList();
        foreach (var psObject in psObjects)
        {
            try
            {
                var skuId = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "skuid", StringComparison.OrdinalIgnoreCase))?.Value;
                var consumedUnits = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "consumedunits", StringComparison.OrdinalIgnoreCase))?.Value;
                var prepaidUnits = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "prepaidunits", StringComparison.OrdinalIgnoreCase))?.Value;
                var skuPartNumber = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "skupartnumber", StringComparison.OrdinalIgnoreCase))?.Value;
                var appliesTo = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "appliesto", StringComparison.OrdinalIgnoreCase))?.Value;
                var capabilityStatus = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "capabilitystatus", StringComparison.OrdinalIgnoreCase))?.Value;
                // Prepaid unit counts are public properties of a nested object, read by reflection
                // with case-sensitive names. A missing nested object or property leaves the count
                // at 0.
                var units = prepaidUnits?.GetType()?.GetProperty("enabled")?.GetValue(prepaidUnits);
                var suspended = prepaidUnits?.GetType()?.GetProperty("suspended")?.GetValue(prepaidUnits);
                var warning = prepaidUnits?.GetType()?.GetProperty("warning")?.GetValue(prepaidUnits);
                var licenseObject = new Office365License
                {
                    SkuId = string.IsNullOrEmpty(skuId?.ToString()) ? Guid.Empty : Guid.Parse(skuId.ToString()),
                    ConsumedUnits = int.Parse(consumedUnits?.ToString() ?? "0"),
                    PrepaidUnitsEnabled = int.Parse(units?.ToString() ?? "0"),
                    PrepaidUnitsSuspended = int.Parse(suspended?.ToString() ?? "0"),
                    PrepaidUnitsWarning = int.Parse(warning?.ToString() ?? "0"),
                    SkuPartNumber = skuPartNumber?.ToString() ?? string.Empty,
                    AppliesTo = appliesTo?.ToString() ?? string.Empty,
                    CapabilityStatus = capabilityStatus?.ToString() ?? string.Empty,
                    Users = new List<Office365User>(),
                    ServicePlans = new List<Office365ServicePlan>()
                };
                // Service plans are added after the license is built. Errors for individual plans
                // are handled inside that call.
                GetServicePlansFromPsObject(psObject, licenseObject);
                objects.Add(licenseObject);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning licenses:{Environment.NewLine}" + ex.Message);
            }
        }
        return objects;
    }

    /// <summary>
    /// Copies each service plan object's public properties onto a new Office365ServicePlan by
    /// case-insensitive name. With no serviceplans member, the list stays empty.
    /// </summary>
    private static void GetServicePlansFromPsObject(PSObject psObject, Office365License license)
    {
        var plans = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "serviceplans", StringComparison.OrdinalIgnoreCase))?.Value;
        if (plans is null)
        {
            return;
        }
        var writeableProperties = GetPropertiesForType(typeof(Office365ServicePlan));
        foreach (var psobject in (IEnumerable<object>)plans)
        {
            try
            {
                var plan = new Office365ServicePlan();
                foreach (var writeableProperty in writeableProperties)
                {
                    var propertyName = writeableProperty.Name;
                    if (!string.Equals(propertyName, "AssignedPlans", StringComparison.InvariantCultureIgnoreCase) &&
                        !string.Equals(propertyName, "ObjectId", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The value is read once to test for null and again to assign it. SetValue
                        // receives it without conversion, so a type mismatch throws and only that
                        // property is lost.
                        var value = psobject?.GetType()?.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.GetValue(psobject, null);
                        if (value is not null)
                        {
                            try
                            {
                                writeableProperty.SetValue(plan, psobject?.GetType()?.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.GetValue(psobject, null));
                            }
                            catch (Exception exception)
                            {
                                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Error setting property info for {writeableProperty.Name} property with name {plan.GetType().Name}: {exception.Message}");
                            }
                        }
                    }
                }
                // A plan is added even if some of its properties failed to copy.
                license.ServicePlans.Add(plan);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning license service plans:{Environment.NewLine}" + exception.Message);
            }
        }
    }

    /// <summary>
    /// Builds assigned plans from the "assignedplans" member; used for both the organization and
    /// each user. A missing member gives an empty list.
    /// </summary>
    private static List<Office365AssignedPlan> GetAssignedPlansFromPsObject(PSObject psObject)
    {
        var plans = new List<Office365AssignedPlan>();
        var members = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "assignedplans", StringComparison.OrdinalIgnoreCase))?.Value;
        if (members is null)
        {
            return plans;
        }
        // These model properties are never copied. The comparison ignores case, so it matches the
        // lower-cased property names.
        string[] fields = { "ObjectId", "ObjectType", "CapabilityStatus" };
        foreach (var psobject in (IEnumerable<object>)members)
        {
            try
            {
                var plan = new Office365AssignedPlan();
                foreach (var writeableProperty in GetPropertiesForType(_assPlanType))
                {
                    var propertyName = writeableProperty.Name.ToLower();
                    if (!fields.Contains(propertyName, StringComparer.InvariantCultureIgnoreCase))
                    {
                        // The property lookup ignores case, so the lower-cased model name still
                        // finds the source property.
                        var value = psobject?.GetType()?.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.GetValue(psobject, null);
                        if (value is not null)
                        {
                            try
                            {
                                writeableProperty.SetValue(plan, psobject?.GetType()?.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)?.GetValue(psobject, null));
                            }
                            catch (Exception exception)
                            {
                                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Error setting property info for {writeableProperty.Name} property with name {plan.GetType().Name}: {exception.Message}");
                            }
                        }
                    }
                }
                // A plan is added even if some of its properties failed to copy.
                plans.Add(plan);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning license service plans:{Environment.NewLine}" + exception.Message);
            }
        }
        return plans;
    }

    /// <summary>
    /// Contacts carry only a display name and a mail address, each falling back to an empty string.
    /// </summary>
    private static List<Office365Contact> GetContacts(IPowerShell instance, int timeout)
    {
        var objects = new List<Office365Contact>();
        instance = PowershellClient.AddScript(instance, Office365Scripts.Contacts);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Contacts.").ToList();
        foreach (var psObject in psObjects)
        {
            try
            {
                var displayName = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "displayname", StringComparison.OrdinalIgnoreCase))?.Value;
                var mail = psObject.Members.FirstOrDefault(member => string.Equals(member.Name, "mail", StringComparison.OrdinalIgnoreCase))?.Value;
                var contactObject = new Office365Contact
                {
                    DisplayName = displayName?.ToString() ?? string.Empty,
                    Mail = mail?.ToString() ?? string.Empty
                };
                objects.Add(contactObject);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning contacts:{Environment.NewLine}" + ex.Message);
            }
        }
        return objects;
    }

    /// <summary>
    /// Runs the module initiation script and turns its error records into result errors, skipping
    /// two known messages. The returned errors are distinct, and an empty list lets ScanOffice365
    /// go on to connect.
    /// </summary>
    private static List<string> ConfigModuleLocationAndPath(Office365ScanResult office365ScanResult, IPowerShell powerShell, string scanServer)
    {
        var errors = new List<string>();
        //set module location
        PowershellClient.RunScript(powerShell, Office365Scripts.Initiate);
        if (powerShell.Streams.Error.Count > 0)
        {
            foreach (var error in powerShell.Streams.Error)
            {
                //some errors during the module initiation are harmless, so we skip them.
                if (error.ToString() != "wtf" && error.ToString() != "Saving versions version : Install\\01/07/2015 16:17:46")
                {
                    // Only an exact full-text match is skipped, so any other wording is recorded
                    // as an error.
                    var fullError = $"Setting module path error:{error}";
                    Logger.LogSection(LogSection.Scanning, LogLevel.Debug, fullError);
                    office365ScanResult.Errors.Add(new Error(ScanningErrorType.UnknownError, fullError, scanServer));
                    errors.Add(error.ToString());
                }
            }
        }
        // Clearing keeps initiation errors and commands from carrying into the connection script
        // that runs next on this instance.
        powerShell.Streams.Error.Clear();
        powerShell.Commands.Clear();
        return errors.Distinct().ToList();
    }

    /// <summary>
    /// Connects with one credential by placing its username and password in runspace variables,
    /// adding the proxy variables, and running the connection script. An empty returned list means
    /// success.
    /// </summary>
    private List<string> PerformOffice365Connections(Office365ScanResult office365ScanResult, IPowerShell powerShell, SystemCredential credential, string scanServer)
    {
        var fullError = string.Empty;
        Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"Setting scanning credential: {credential.Name}");
        var errors = new List<string>();
        powerShell.Runspace.SessionStateProxy.SetVariable("Username", credential.Username);
        powerShell.Runspace.SessionStateProxy.SetVariable("Password", credential.Password);

        ConfigModuleLocationAndPath(powerShell);

        PowershellClient.RunScript(powerShell, Office365Scripts.Connection);
        var streamsError = powerShell.Streams.Error;
        // Any non-null error record is treated as a failed credential and produces one
        // AuthenticationError for this credential, whatever the record says.
        var failedUserCredentialsErrorRecord = streamsError.FirstOrDefault(x => x is not null);
        if (failedUserCredentialsErrorRecord is not null)
        {
            // Only the log text differs between a wrong-password record and any other record.
            if (failedUserCredentialsErrorRecord.ToString().ToLowerInvariant().Contains("the user name or password is incorrect"))
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"{fullError} Using credential: {credential.Name}");
            }
            else
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, $"{fullError}{Environment.NewLine}" + string.Join(Environment.NewLine, failedUserCredentialsErrorRecord));
            }
            fullError = $"Error connecting with failed credential: {credential.Name}";
            office365ScanResult.Errors.Add(new Error(ScanningErrorType.AuthenticationError, fullError[..Math.Min(fullError.Length, 3500)], scanServer));
            errors.Add(fullError[..Math.Min(fullError.Length, 3500)]);
        }
        else
        {
            foreach (var error in streamsError)
            {
                fullError = $"Error connecting: {string.Join(Environment.NewLine, powerShell.Streams.Error)}";
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, fullError);
                office365ScanResult.Errors.Add(new Error(ScanningErrorType.UnknownError, fullError[..Math.Min(fullError.Length, 3500)], scanServer));
                var errorString = error.ToString();
                errors.Add(errorString[..Math.Min(errorString.Length, 3500)]);
            }
        }

        // Cleared so the next credential, or the data scripts after a successful connect, start
        // with an empty error stream and command list.
        streamsError.Clear();
        powerShell.Commands.Clear();
        return errors.Distinct().ToList();
    }

    /// <summary>
    /// Places the proxy settings in runspace variables. With no settings, nothing is set.
    /// </summary>
    private void ConfigModuleLocationAndPath(IPowerShell powerShell)
    {
        var proxySettings = _clientProxySettingsProvider.GetClientProxySettings();
        if (proxySettings is not null)
        {
            powerShell.Runspace.SessionStateProxy.SetVariable("proxyUrl", proxySettings.Url);
            powerShell.Runspace.SessionStateProxy.SetVariable("proxyPort", proxySettings.Port);
            if (proxySettings.Credential is NetworkCredential networkCredential)
            {
                // A non-blank domain is prefixed with a backslash: domain "CORP" and user "svc"
                // give "CORP\svc". A blank domain gives just "svc".
                powerShell.Runspace.SessionStateProxy.SetVariable("proxyUser", string.IsNullOrWhiteSpace(networkCredential.Domain) ? networkCredential.UserName : networkCredential.Domain + "\\" + networkCredential.UserName);
                powerShell.Runspace.SessionStateProxy.SetVariable("proxyPass", networkCredential.Password);
            }
        }
    }

    /// <summary>
    /// Tries up to four device scripts in order and moves to the next only when the previous one
    /// returned no objects or only nulls. Whatever the last script tried returned is mapped.
    /// </summary>
    private static List<Office365ActiveSyncDevice> GetMobileDevices(IPowerShell instance, int timeout)
    {
        var objects = new List<Office365ActiveSyncDevice>();
        Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning mobile device, getting mobile devices and statistics.");
        instance = PowershellClient.AddScript(instance, Office365Scripts.MobileDevices);
        var psObjects = instance.InvokeAsync(timeout, "Collecting Mobile Devices.");
        if (psObjects.Count <= 0 || psObjects.All(x => x is null))
        {
            Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning mobile device, only getting mobile devices.");
            instance = PowershellClient.AddScript(instance, Office365Scripts.GetMobileDevicesUnlimited);
            psObjects = instance.InvokeAsync(timeout, "Collecting Mobile Devices.");
            if (psObjects.Count <= 0 || psObjects.All(x => x is null))
            {
                Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning mobile device, getting mobile devices and statistics with limits.");
                instance = PowershellClient.AddScript(instance, Office365Scripts.GetMobileDevicesLimitedWithStatistics);
                psObjects = instance.InvokeAsync(timeout, "Collecting Mobile Devices.");
                if (psObjects.Count <= 0 || psObjects.All(x => x is null))
                {
                    Logger.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning mobile device, using limited mobile devices scanning.");
                    instance = PowershellClient.AddScript(instance, Office365Scripts.GetMobileDevicesLimited);
                    psObjects = instance.InvokeAsync(timeout, "Collecting Mobile Devices.");
                }
            }
        }
        if (psObjects.Count > 0)
        {
            // Null entries are skipped, and the three listed properties are left out of the copy.
            foreach (var psObject in psObjects.ToList())
            {
                if (psObject is not null)
                {
                    try
                    {
                        var mobileDevice = new Office365ActiveSyncDevice();
                        SetPropertiesFromPsObject(mobileDevice, psObject, new[] { "SupportsPasswordChaining", "SupportsApplicationBackupAndRestore", "UserStorageAllocated" }, _mobileDevice);
                        if (!string.IsNullOrEmpty(mobileDevice.Identity))
                        {
                            // Mailbox takes the part of Identity before the first backslash, so
                            // "mbx\Devices\phone1" gives "mbx". An Identity without a backslash is
                            // used whole.
                            mobileDevice.Mailbox = mobileDevice.Identity.Split('\\')[0];
                        }
                        if (string.IsNullOrEmpty(mobileDevice.DeviceFriendlyName))
                        {
                            // Falls back to Name when the script returned no friendly name.
                            mobileDevice.DeviceFriendlyName = mobileDevice.Name;
                        }
                        objects.Add(mobileDevice);
                    }
                    catch (Exception exception)
                    {
                        Logger.LogSection(LogSection.Scanning, LogLevel.Warning, $"Error while scanning mobile devices:{Environment.NewLine}" + exception.Message);
                    }
                }
            }
        }
        return objects;
    }
}
