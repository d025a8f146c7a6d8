/*
 * Runs Exchange Online checks and inventory through PowerShell and folds the outcome into a scan
 * result. PerformPrerequisites runs a version check, a pending-reboot check and a prerequisites
 * script in one PowerShell instance, and stops at the first stage that leaves entries in the error
 * stream. ScanOffice365FallbackToV1 picks the organization matching a tenant id.
 * GetMailboxesFromExchangeOnline then tries that organization's domains in priority order on one
 * shared PowerShell instance. For each domain, GetMailboxesInformation sets session variables and
 * connects, and after a clean connection GetMailboxes and GetActiveSyncDevices pull and map
 * objects. Connection errors come back as strings, and ProcessError turns them into scan errors
 * and shorter target messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Management.Automation;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.PowerShell;
using Ralvorix.Scanning;
using PowerShell = PrineMex.Utilities.PowerShell.PowerShell;

namespace PrineMex.SA
{
    /// <summary>
    /// Builds on PowershellClient's RunScript helpers and on SetPropertiesFromPsObject for mapping
    /// returned objects; it declares no instance fields of its own, so each call stands alone.
    /// </summary>
    public class Office365V2Client : PowershellClient, IOffice365V2Client
    {
        /// <summary>
        /// Target types handed to SetPropertiesFromPsObject when each returned PSObject is mapped
        /// onto a new mailbox or device instance.
        /// </summary>
        private static readonly Type MailboxType = typeof(Office365Mailbox);
        private static readonly Type ActiveSyncDeviceType = typeof(Office365ActiveSyncDevice);

        public Office365V2Client()
        {
        }


        /// <summary>
        /// Success stays false unless both error checks pass; a failing stage adds one message, cut
        /// to at most 3500 characters, and returns at once, so later stages do not run.
        /// </summary>
        public Office365PrerequisitesResult PerformPrerequisites()
        {
            Office365PrerequisitesResult result = new Office365PrerequisitesResult();

            using (IPowerShell powerShell = PowerShell.Create(LogSection.Process))
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug, "Checking if we are on a supported PowerShell version");
                PowershellClient.RunScript(powerShell, Office365V2Scripts.PowershellCheck);

                Logger.LogSection(LogSection.Process, LogLevel.Debug, "Detecting if a reboot is pending");

                PowershellClient.RunScriptAndCommand(powerShell, Office365V2Scripts.RebootCheckFunction, Office365V2Scripts.RebootCheckCall);

                if (powerShell.Streams.Error.Count > 0)
                {
                    string errorMessage =
                        string.Join(Environment.NewLine, powerShell.Streams.Error.ToList());
                    Logger.LogSection(LogSection.Process, LogLevel.Error,
                        "Error during scan, see next log." + Environment.NewLine + errorMessage);
                    // Substring with Math.Min keeps messages of 3500 characters or fewer whole and
                    // cuts longer ones, e.g. a 5000-character message keeps its first 3500.
                    result.Errors.Add(errorMessage.Substring(0, Math.Min(errorMessage.Length, 3500)));

                    return result;
                }

                Logger.LogSection(LogSection.Process, LogLevel.Debug, "Running the prerequisites script");
                PowershellClient.RunScript(powerShell, Office365V2Scripts.Prerequisites);

                if (powerShell.Streams.Error.Count > 0)
                {
                    string errorMessage = "The prerequisites failed:" + Environment.NewLine +
                                          string.Join(Environment.NewLine, powerShell.Streams.Error.ToList());
                    Logger.LogSection(LogSection.Process, LogLevel.Error, errorMessage);
                    result.Errors.Add(errorMessage.Substring(0, Math.Min(errorMessage.Length, 3500)));
                    return result;
                }
            }

            // Reached only when neither error check returned early.
            result.Success = true;

            return result;
        }

        public void ScanOffice365FallbackToV1(Office365ScanResult scanResultGraph, Guid clientId, Guid tenantId,
            string certificateThumbprint, string scanServer,
            ExchangeEnvironmentName exchangeEnvironmentName)
        {
            // Configured minutes replace the default only when the key parses as a positive
            // integer, e.g. 45 gives 2700 seconds, while 0, a negative or a non-numeric value
            // keeps 1800.
            int timeoutSeconds = 1800; //default 30 minutes
            if (ConfigurationManager.AppSettings["Office365ScanTimeoutMinutes"] != null &&
                int.TryParse(ConfigurationManager.AppSettings["Office365ScanTimeoutMinutes"], out int minutes) && minutes > 0)
            {
                timeoutSeconds = minutes * 60; //convert to seconds
            }

            // Find returns null when no organization has this tenant id; the helper then returns
            // an empty list, so ProcessError adds nothing.
            Office365Organization organization = scanResultGraph.Organizations.Find(x => x.TenantId == Guid.Parse(tenantId.ToString()));
            var errorListStringBuilder = GetMailboxesFromExchangeOnline(organization, clientId, certificateThumbprint, timeoutSeconds, exchangeEnvironmentName);
            // The list holds errors only when no domain connected cleanly.
            ProcessError(scanResultGraph, errorListStringBuilder, scanServer);
        }

        /// <summary>
        /// Returns the connection errors only when no domain connected; once any domain connects,
        /// authenticationFailed is true and an empty list is returned, so errors from earlier
        /// domains are dropped. Mailboxes and devices are written straight onto the organization
        /// rather than returned.
        /// </summary>
        private List<string> GetMailboxesFromExchangeOnline(Office365Organization organization, Guid clientId,
            string certificateThumbprint, int timeout, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            if (organization == null)
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug,
                    "No organization found in GetMailboxesFromExchangeOnline");
                return new List<string>();
            }

            bool authenticationFailed = false;
            List<string> errorList = new List<string>();
            // Domains are ordered by ExchangeOnlineConnection, then HasV2ExchangePermissions, then
            // IsDefault, each descending, which sets the order in which connections are tried.
            List<Office365Domain> sortedDomains = organization.Domains
                .OrderByDescending(x => x.ExchangeOnlineConnection)
                .ThenByDescending(x => x.HasV2ExchangePermissions)
                .ThenByDescending(x => x.IsDefault).ToList();

            // One instance serves every domain attempt and the final disconnect; the finally block
            // disposes it even if a step throws.
            IPowerShell powerShell = PowerShell.Create(LogSection.Process);
            try
            {
                foreach (string domain in sortedDomains.Select(x => x.DomainName))
                {
                    List<string> retrievingMailboxesErrors =
                        GetMailboxesInformation(powerShell, clientId, certificateThumbprint, domain, exchangeEnvironmentName).ToList();

                    // An empty error list is how GetMailboxesInformation signals a successful
                    // connection.
                    if (!retrievingMailboxesErrors.Any())
                    {
                        authenticationFailed = true;
                        Logger.LogSection(LogSection.Process, LogLevel.Debug,
                            $"Succeeded connecting to Exchange Online using app with client id {clientId}, tenant {domain}");
                        // Each connected domain overwrites the organization's lists; the loop
                        // stops at the first domain that yields any mailbox or device, otherwise
                        // it moves on and the last results stand.
                        organization.Mailboxes = GetMailboxes(powerShell, timeout);
                        organization.ActiveSyncDevices = GetActiveSyncDevices(powerShell, timeout);
                        if (organization.Mailboxes.Any())
                        {
                            break;
                        }

                        if (organization.ActiveSyncDevices.Any())
                        {
                            break;
                        }
                    }
                    else
                    {
                        foreach (string error in retrievingMailboxesErrors)
                        {
                            Logger.LogSection(LogSection.Process, LogLevel.Debug, $"Error: {error}");
                        }

                        errorList.AddRange(retrievingMailboxesErrors);
                    }
                }

                Logger.LogSection(LogSection.Process, LogLevel.Debug, "Disconnecting from Exchange Online");
                // Runs once after the loop, whether or not any domain connected.
                PowershellClient.RunScript(powerShell, Office365V2Scripts.Disconnect);
            }
            finally
            {
                powerShell?.Dispose();
            }

            if (!authenticationFailed)
            {
                return errorList;
            }

            return new List<string>();
        }

        /// <summary>
        /// Connects for one domain, passed in as tenantId, and reports failure as strings: the
        /// error stream's entries after the connect script, or the message of any thrown exception.
        /// An empty list means success.
        /// </summary>
        private static IEnumerable<string> GetMailboxesInformation(IPowerShell powerShell, Guid clientId,
            string certificateThumbprint, string tenantId, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            try
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug,
                    $"Attempting to connect to Exchange Online using app with client id {clientId}, tenant {tenantId}");
                // The thumbprint is stored as applicationIdAssigned, the domain as
                // tenantIdAssigned and the client id as organizationIdAssigned; they are set
                // before the connection script runs so it can read them.
                powerShell.Runspace.SessionStateProxy.SetVariable("applicationIdAssigned", certificateThumbprint);
                powerShell.Runspace.SessionStateProxy.SetVariable("tenantIdAssigned", tenantId);
                powerShell.Runspace.SessionStateProxy.SetVariable("organizationIdAssigned", clientId.ToString());
                powerShell.Runspace.SessionStateProxy.SetVariable("exchangeEnvironmentNameAssigned", exchangeEnvironmentName);

                Logger.LogSection(LogSection.Process, LogLevel.Debug, "Connecting to Exchange Online");

                // Only the Default environment uses the plain connection script; any other value
                // picks the script variant that includes the environment name.
                if (exchangeEnvironmentName.Equals(ExchangeEnvironmentName.Default))
                {
                    PowershellClient.RunScript(powerShell, Office365V2Scripts.Connection);
                }
                else
                {
                    PowershellClient.RunScript(powerShell, Office365V2Scripts.ConnectionIncludingEnvironmentName);
                }

                return powerShell.Streams.Error.Select(x => x.ToString()).ToList();
            }
            catch (Exception error)
            {
                return new List<string>
                {
                    error.Message
                };
            }
        }

        /// <summary>
        /// Runs the mailbox script with the given timeout and maps each returned object into an
        /// Office365Mailbox; an empty result yields an empty list after the error stream is logged.
        /// </summary>
        private static List<Office365Mailbox> GetMailboxes(IPowerShell powerShell, int timeout)
        {
            Logger.LogSection(LogSection.Process, LogLevel.Debug, "Getting mailboxes");

            var mailboxes = new List<Office365Mailbox>();

            Logger.LogSection(LogSection.Process, LogLevel.Debug, "Running PS command");
            powerShell.AddScript(Office365V2Scripts.Mailboxes);
            // The timeout is the seconds value worked out in ScanOffice365FallbackToV1.
            var results = powerShell.InvokeAsync(timeout,
                    "SyncMailbox took too long. A timeout of 30 minutes is configured. If your tenant has a large number of mailboxes this value can be increased in the MailSAService.exe.config, key: Office365ScanTimeoutMinutes")
                .ToList();

            if (!results.Any())
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug, "No results returned");
                powerShell.Streams?.Error?.ForEach(error => Logger.LogSection(LogSection.Process, LogLevel.Error, error.ToString()));
            }

            foreach (var result in results)
            {
                // Parse failures are logged per object and skipped, so one malformed object does
                // not lose the rest.
                try
                {
                    var mailbox = new Office365Mailbox();
                    SetPropertiesFromPsObject(mailbox, result, new[] {"RecipientType"}, MailboxType);
                    mailboxes.Add(mailbox);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.Process, LogLevel.Error,
                        $"Could not parse Mailbox object{Environment.NewLine}{ex.Message}");
                }
            }

            Logger.LogSection(LogSection.Process, LogLevel.Debug, $"Returned {mailboxes.Count} mailboxes");

            return mailboxes;
        }

        /// <summary>
        /// Tries up to four device scripts in turn, each with the full timeout, and moves to the
        /// next only while the result is empty or holds only nulls; the first usable result is
        /// mapped, skipping null entries.
        /// </summary>
        private static List<Office365ActiveSyncDevice> GetActiveSyncDevices(IPowerShell powerShell, int timeout)
        {
            Logger.LogSection(LogSection.Process, LogLevel.Debug, "Getting Activesyncdevices");

            Collection<PSObject> results;
            var devices = new List<Office365ActiveSyncDevice>();

            Logger.LogSection(LogSection.Process, LogLevel.Debug, "Running PS command");
            powerShell.AddScript(Office365V2Scripts.GetMobileDevicesUnlimitedWithStatistics);
            results = powerShell.InvokeAsync(timeout,
                "SyncActiveSyncDevice took too long. A timeout of 30 minutes is configured. If your tenant has a large number of devices this value can be increased in the MailSAService.exe.config, key: Office365ScanTimeoutMinutes");
            if (results.Count <= 0 || results.All(item => item == null))
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug,
                    "Attempting fallback 1: Get-MobileDevice -ResultSize Unlimited | Get-MobileDeviceStatistics");
                powerShell.AddScript(Office365V2Scripts.GetMobileDevicesUnlimited);
                results = powerShell.InvokeAsync(timeout,
                    "Fallback 1 took too long. A timeout of 30 minutes is configured. If your tenant has a large number of devices this value can be increased in the MailSAService.exe.config, key: Office365ScanTimeoutMinutes");
                if (results.Count <= 0 || results.All(item => item == null))
                {
                    Logger.LogSection(LogSection.Process, LogLevel.Debug,
                        "Attempting fallback 2: Get-MobileDevice -ResultSize 10000 | Get-MobileDeviceStatistics");
                    powerShell.AddScript(Office365V2Scripts.GetMobileDevicesLimitedWithStatistics);
                    results = powerShell.InvokeAsync(timeout,
                        "Fallback 2 took too long. A timeout of 30 minutes is configured. If your tenant has a large number of devices this value can be increased in the MailSAService.exe.config, key: Office365ScanTimeoutMinutes");
                    if (results.Count <= 0 || results.All(item => item == null))
                    {
                        Logger.LogSection(LogSection.Process, LogLevel.Debug,
                            "Attempting fallback 3: Get-MobileDevice -ResultSize 10000");
                        powerShell.AddScript(Office365V2Scripts.GetMobileDevicesLimited);
                        results = powerShell.InvokeAsync(timeout,
                            "Fallback 3 took too long. A timeout of 30 minutes is configured. If your tenant has a large number of devices this value can be increased in the MailSAService.exe.config, key: Office365ScanTimeoutMinutes");
                    }
                }
            }

            // A result made only of nulls after the last script still has Count above zero, so it
            // lands here and yields an empty list without the error stream being logged.
            if (results.Count > 0)
            {
                foreach (var result in results.ToList())
                {
                    if (result != null)
                    {
                        try
                        {
                            var device = new Office365ActiveSyncDevice();
                            SetPropertiesFromPsObject(device, result,
                                new[] {"RecipientType", "DeviceModel", "LastDeviceWipeRequestor"}, ActiveSyncDeviceType);
                            if (!string.IsNullOrEmpty(device.Identity))
                            {
                                // Mailbox is the Identity text before the first backslash, e.g.
                                // "user\phone1" gives "user"; an Identity with no backslash is
                                // kept whole.
                                device.Mailbox = device.Identity.Split('\\')[0];
                            }

                            if (string.IsNullOrEmpty(device.DeviceFriendlyName))
                            {
                                // Name stands in when no friendly name came back.
                                device.DeviceFriendlyName = device.Name;
                            }

                            devices.Add(device);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogSection(LogSection.Process, LogLevel.Error,
                                "Could not parse ActiveSyncDevice object" + Environment.NewLine +
                                ex.Message);
                        }
                    }
                }
            }
            else
            {
                Logger.LogSection(LogSection.Process, LogLevel.Debug,
                    "Fallbacks 1-3 didn't return results, returning empty list");
                powerShell.Streams?.Error?.ForEach(error => Logger.LogSection(LogSection.Process, LogLevel.Error, error.ToString()));
            }

            Logger.LogSection(LogSection.Process, LogLevel.Debug,
                $"Returned {devices.Count} ActiveSyncDevices");
            return devices;
        }

        /// <summary>
        /// Every error becomes one Error entry, cut to 3500 characters, plus one
        /// ScanningTargetErrors line chosen by content: the full message for the doubled Exchange
        /// Online text, a trimmed excerpt for the authentication-scheme failure, or a fixed
        /// certificate message for anything else.
        /// </summary>
        private static void ProcessError(Office365ScanResult scanResultGraph, IReadOnlyCollection<string> errorList,
            string scanServer)
        {
            foreach (string errorMessage in errorList)
            {
                scanResultGraph.Errors.Add(new Error(ScanningErrorType.AddingMailboxInformationWentWrong, errorMessage.Substring(0, Math.Min(errorMessage.Length, 3500)),
                    scanServer));

                if (errorMessage.Contains("Microsoft Exchange OnlineMicrosoft Exchange Online"))
                {
                    // string.Join with a single value returns that value, so this adds "Error: "
                    // followed by the whole message.
                    scanResultGraph.ScanningTargetErrors.Add(string.Join(Environment.NewLine,
                        $"Error: {errorMessage}"));
                }
                else
                {
                    string relevantText = "A fatal error occurred identifying the default authentication scheme.";

                    // Both this test and the IndexOf below ignore case, so the excerpt starts
                    // where the phrase starts, whatever its casing.
                    if (errorMessage.ToLowerInvariant().Contains(relevantText.ToLowerInvariant()))
                    {
                        int index = errorMessage.IndexOf(relevantText, StringComparison.OrdinalIgnoreCase);
                        string subString = errorMessage.Substring(index);

                        // Position just after the first "+" symbol
                        int firstPlusIndex =
                            subString.IndexOf("+", StringComparison.Ordinal) + 1;
                        // IndexOf returns -1 when nothing is found, so the +1 turns a missing '+'
                        // into 0. With '+' at positions 10 and 14, firstPlusIndex is 11 and
                        // secondPlusIndex is 15, keeping text through the second '+'. With only
                        // one '+', the second search gives 0 and Math.Max keeps text through the
                        // first. With none, both values are 0 and only "Error: " is added.
                        int secondPlusIndex = firstPlusIndex;

                        // Position just after the second "+" symbol
                        if (subString.Length > firstPlusIndex)
                        {
                            secondPlusIndex = subString.IndexOf("+", firstPlusIndex, StringComparison.Ordinal) + 1;
                        }

                        // Truncate the string after the second occurrence of "+"
                        scanResultGraph.ScanningTargetErrors.Add("Error: " +
                            subString.Substring(0, Math.Max(secondPlusIndex, firstPlusIndex)));
                    }
                    else
                    {
                        // Used for every message that matches neither pattern above.
                        scanResultGraph.ScanningTargetErrors.Add(
                            "One of the certificates is not correctly configured on Microsoft Exchange Online.");
                    }
                }
            }
        }
    }
}
