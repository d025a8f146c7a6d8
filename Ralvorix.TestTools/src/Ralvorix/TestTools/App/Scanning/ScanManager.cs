/*
 * Runs one-off scans of a chosen target kind (vCenter, Citrix, Microsoft cloud services, AWS,
 * ChromeOS, AirWatch, Windows clusters, SCCM, LAPS, remote registry, Linux over SSH) and returns
 * each outcome as a ScanResult carrying either a JSON payload or an error text. The constructor
 * builds Parameters, the ordered input fields for each ScanMethod; the caller fills each item's
 * Value and passes that same list back to Scan. Scan rejects blank required fields, then hands off
 * to one private Scan* method, which reads values by position, calls the matching client or agent
 * and serializes what it returns. Most of those methods turn any exception into the result's
 * Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Windows;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.Commands;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Orchestrators;
using Ralvorix.Scanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Scanning.Linux.WebCalls;
using Ralvorix.Scanning.Windows.HyperVScanning;
using Ralvorix.Scanning.Windows.Wmi;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Exchange;
using PrineMex.Domain.Intune;
using PrineMex.Domain.Linux;
using PrineMex.Domain.MsGraph;
using PrineMex.Domain.Office365;
using PrineMex.Domain.Registry;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Sccm;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.vCenter;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL.DatabaseCache;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.SA.Vmware;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helper;
using PrineMex.BL.HTTP;
using PrineMex.BL.Office365;
using PrineMex.SA;
using PrineMex.SA.Citrix;
using PrineMex.SA.Linux;
using PrineMex.SA.WindowsCluster;
using Ralvorix.TestTools.App.Models;
using Newtonsoft.Json;
using Rebex.Net;
using Ralvorix.PowerShell;
using Ralvorix.Scanning.SSH;
using PrineMex.SA.AzureAd;
using PrineMex.SA.ChromeOs;
using PrineMex.SA.Laps;
using PrineMex.SA.MsGraph;

namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>
    /// Holds the injected services shared by the scan methods plus the field catalogue in
    /// Parameters. Every scan builds its own client objects on each call, so apart from Parameters
    /// and the injected services a ScanManager carries nothing from one scan to the next.
    /// </summary>
    public class ScanManager
    {
        private const string ParametersFileName = "TestToolParameters.json";
        /// <summary>
        /// Full path of the saved parameters file in the current user's roaming application-data
        /// folder. Initialize deletes this file on every construction, so values saved by an
        /// earlier run never reach a new ScanManager.
        /// </summary>
        private static readonly string ParametersFilePath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Ralvorix",
                "TestToolParameters.json");

        /// <summary>
        /// Supplies current times: the AWS scan stamps its data with the UTC time, the cluster scan
        /// derives its 30-day log window from the database time, and several cloud clients receive
        /// the service itself.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Used only by the legacy Intune scan, which runs both its credential check and its
        /// container scan through this one agent.
        /// </summary>
        private readonly IIntuneAgent _intuneAgent;
        /// <summary>
        /// Used by the AirWatch scan for both the credential check and the data scan, so both go
        /// through the same agent instance.
        /// </summary>
        private readonly IAirWatchServiceAgent _airWatchServiceAgent;
        /// <summary>
        /// Handed to the Office 365, Microsoft 365, Azure, Azure AD and Intune V2 clients; the
        /// ChromeOS scan builds its own HttpClientFactory instead of using this one.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Stored as given, with no null check. The Microsoft 365 scan always passes it to its
        /// scanning manager, while the Azure AD and Intune V2 scans call RetrieveCert on it only
        /// when a certificate thumbprint was entered.
        /// </summary>
        private readonly MsCloudServiceHelper _msCloudServiceHelper;
        /// <summary>
        /// Suffix appended to WMI and PowerShell connection messages when the account being tested
        /// came from the LAPS lookup, so the LAPS message list says where the credentials came
        /// from.
        /// </summary>
        private const string RetrievedFromLaps = " using credentials retrieved from LAPS";

        /// <summary>
        /// Requires every dependency except msCloudServiceHelper to be non-null and throws
        /// ArgumentNullException at construction otherwise. It also changes process-wide
        /// ServicePointManager settings, so creating one ScanManager affects every later
        /// ServicePointManager-based HTTPS call in the process, not only the scans started from
        /// this instance.
        /// </summary>
        public ScanManager(IDateTimeService dateTimeService, IIntuneAgent intuneAgent,
            IAirWatchServiceAgent airWatchServiceAgent, IHttpClientFactory httpClientFactory,
            MsCloudServiceHelper msCloudServiceHelper)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _intuneAgent = intuneAgent ?? throw new ArgumentNullException(nameof(intuneAgent));
            _airWatchServiceAgent = airWatchServiceAgent ??
                                    throw new ArgumentNullException(nameof(airWatchServiceAgent));
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            this._msCloudServiceHelper = msCloudServiceHelper;

            // Replaces the global certificate callback: a server certificate is accepted only when
            // the platform reported no SSL policy errors, so for example a host-name mismatch or
            // an untrusted chain makes the connection fail.
            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object d, X509Certificate e, X509Chain x, SslPolicyErrors @as)
                {
                    return @as == SslPolicyErrors.None;
                };

            // Enables TLS 1.0, 1.1 and 1.2 for ServicePointManager-based connections across the
            // whole process, overwriting whatever protocol set was configured before.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12;

            // Runs before Logger.IsInDebugMode is switched on, so the file cleanup and
            // ScanningInitializer.Initialize execute under the previous debug setting.
            Initialize();
            // Static setting: debug logging stays on for every later scan in the process.
            Logger.IsInDebugMode = true;
        }

        /// <summary>
        /// Field definitions per scan method, built once in Initialize. Each Scan* method reads its
        /// list by index, so an item's position here is the contract: inserting or reordering an
        /// entry shifts every later index the matching Scan* method reads.
        /// </summary>
        public Dictionary<ScanMethod, List<ParameterItem>> Parameters { get; private set; }

        /// <summary>
        /// Clears saved state and builds the field catalogue. Failures of the cleanup or of
        /// ScanningInitializer are swallowed, so Parameters is always built even when those steps
        /// throw.
        /// </summary>
        private void Initialize()
        {
            try
            {
                // Deleting instead of loading means every start begins with the built-in defaults
                // only.
                if (File.Exists(ParametersFilePath))
                {
                    File.Delete(ParametersFilePath);
                }

                // Shares the try block with the file deletion, so an IO error on the delete also
                // skips this call, with no report.
                ScanningInitializer.Initialize();
            }
            catch
            {
                // ignored
            }

            // Each entry lists its fields in the exact order its Scan* method indexes them; for
            // example the Linux scan reads Port as item 6 and the Microsoft 365 scan reads
            // Environment as item 2. Fields typed "bool" carry the text "true" as their default
            // value and are later fed to bool.Parse, and the Linux Port field starts as "22".
            Parameters = new Dictionary<ScanMethod, List<ParameterItem>>
            {
                {
                    ScanMethod.VCenter,
                    new List<ParameterItem>
                    {
                        new ParameterItem("IP address", "string", string.Empty, true, false),
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.Citrix,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Host", "string", string.Empty, true, false),
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.Office365,
                    new List<ParameterItem>
                    {
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.Microsoft365,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Application (client) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Directory (tenant) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Environment", "string", string.Empty, false, false, true),
                        new ParameterItem("Client secret", "string", string.Empty, false, true),
                        new ParameterItem("Certificate thumbprint", "string")
                    }
                },
                {
                    ScanMethod.Azure,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Application (client) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Directory (tenant) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Client secret", "string", string.Empty, true, true),
                        new ParameterItem("Subscription ID", "guid")
                    }
                },
                {
                    ScanMethod.AzureAd,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Application (client) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Directory (tenant) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Client Secret", "string", string.Empty, false, true),
                        new ParameterItem("Certificate Thumbprint", "string"),
                        new ParameterItem("Scan disabled devices", "bool", "true", true, false, false, true),
                        new ParameterItem("Scan disabled users", "bool", "true", true, false, false, true)
                    }
                },
                {
                    ScanMethod.Aws,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Access Key", "string", string.Empty, true, false),
                        new ParameterItem("Secret Key", "string", string.Empty, true, true),
                        new ParameterItem("Region", "string", string.Empty, true, false, true)
                    }
                },
                {
                    ScanMethod.Intune,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Application ID", "string", string.Empty, true, false),
                        new ParameterItem("User (email)", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.IntuneV2,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Application (client) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Directory (tenant) ID", "guid", string.Empty, true, false),
                        new ParameterItem("Client secret", "string", string.Empty, false, true),
                        new ParameterItem("Certificate thumbprint", "string")
                    }
                },
                {
                    ScanMethod.Exchange,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Host FQDN", "string", string.Empty, true, false),
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.ChromeOs,
                    new List<ParameterItem>
                    {
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("JSON Key", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.WindowsCluster,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Device Name", "string", string.Empty, true, false),
                        new ParameterItem("User", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true)
                    }
                },
                {
                    ScanMethod.Sccm,
                    new List<ParameterItem>
                    {
                        new ParameterItem("SCCM Server", "string", string.Empty, true, false),
                        new ParameterItem("Username", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true),
                        new ParameterItem("Skip software scan", "bool", "true", true, false, false, true)
                    }
                },
                {
                    ScanMethod.AirWatch,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Username", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true),
                        new ParameterItem("Server URL", "string", string.Empty, true, false),
                        new ParameterItem("API Key", "string", string.Empty, true)
                    }
                },
                {
                    ScanMethod.Linux,
                    new List<ParameterItem>
                    {
                        new ParameterItem("IP address", "string", string.Empty, true),
                        new ParameterItem("Login", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, false, true),
                        new ParameterItem("Passphrase", "string", string.Empty, false, true),
                        new ParameterItem("Sudo Password", "string", string.Empty, false, true),
                        new ParameterItem("Private SSH Key", "string", string.Empty, false, true),
                        new ParameterItem("Port", "int", "22")
                    }
                },
                {
                    ScanMethod.Laps,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Username", "string", string.Empty, true, false),
                        new ParameterItem("Password", "string", string.Empty, true, true),
                        new ParameterItem("Domain Controller", "string", string.Empty, true, false, false, false, "(FQDN or IP)"),
                        new ParameterItem("Laps GPO", "string", string.Empty, true, false, false, false, "(LAPS GPO name)"),
                        new ParameterItem("Target Machine", "string", string.Empty, true, false, false, false, "(FQDN or hostname)"),
                    }
                },
                {
                    ScanMethod.Registry,
                    new List<ParameterItem>
                    {
                        new ParameterItem("Username", "string", string.Empty, false, false),
                        new ParameterItem("Password", "string", string.Empty, false, true),
                        new ParameterItem("Target Machine", "string", string.Empty, false, false, false, false, "(FQDN or IP)"),
                        new ParameterItem("Custom Registry Value", "string", string.Empty, false, false, false, false, "(Full registry path)")
                    }
                }
            };
        }

        /// <summary>
        /// Entry point for one scan: validate, then delegate. parameters is expected to be the list
        /// from Parameters for the same key with its Values filled in, because the called method
        /// reads it by position; a shorter or reordered list makes those indexes point at wrong or
        /// missing items.
        /// </summary>
        public ScanResult Scan(ScanMethod key, List<ParameterItem> parameters)
        {
            // Blank counts as missing: null, empty or whitespace-only values of required items
            // become bullet lines. Example: a Citrix request with Host and User left empty yields
            // "    • Host" and "    • User", in list order.
            string[] missingRequirements = parameters.Where(x => (x.IsRequired && string.IsNullOrWhiteSpace(x.Value)))
                .Select(x => $"    • {x.Name}").ToArray();
            if (missingRequirements.Length > 0)
            {
                // Returns before any network call, with ErrorTitle set; Error joins the bullets
                // one per line below a header line.
                return new ScanResult
                {
                    Success = false,
                    ErrorTitle = "Required info missing",
                    Error = "Required parameter(s) missing:\n" + string.Join("\n", missingRequirements)
                };
            }
            
            // One case per ScanMethod. Format checks such as GUIDs, email addresses, ports and
            // thumbprints live in each handler, since the check above only looks for blank
            // required values.
            switch (key)
            {
                case ScanMethod.VCenter:
                    return ScanVCenter(parameters);

                case ScanMethod.Citrix:
                    return ScanCitrix(parameters);

                case ScanMethod.Office365:
                    return ScanO356(parameters);
                
                case ScanMethod.Microsoft365:
                    return ScanMicrosoft365(parameters);

                case ScanMethod.Azure:
                    return ScanAzure(parameters);
                
                case ScanMethod.AzureAd:
                    return ScanAzureAd(parameters);

                case ScanMethod.Aws:
                    return ScanAws(parameters);
                    
                case ScanMethod.Intune:
                    return ScanIntune(parameters);
                    
                case ScanMethod.IntuneV2:
                    return ScanIntuneV2(parameters);

                case ScanMethod.Exchange:
                    return ScanExchange(parameters);

                case ScanMethod.ChromeOs:
                    return ScanChromeOs(parameters);

                case ScanMethod.WindowsCluster:
                    return ScanWindowsCluster(parameters);
                
                case ScanMethod.Sccm:
                    return ScanSccm(parameters);

                case ScanMethod.AirWatch:
                    return ScanAirWatch(parameters);

                case ScanMethod.Linux:
                    return ScanLinux(parameters);
                
                case ScanMethod.Laps:
                    return ScanLaps(parameters);
                
                case ScanMethod.Registry:
                    return ScanRegistry(parameters);

                // A ScanMethod without a handler yields a new ScanResult on which nothing is set.
                default:
                    return new ScanResult();
            }
        }

        #region Scan Linux
        /// <summary>
        /// Scans a Linux or Unix host over SSH. Field combinations and the port are checked first;
        /// then a scanning client is composed from one orchestrator per inventory area, an SSH
        /// session is opened and logged in, and the client's result is serialized into the very
        /// ScanResult object that CheckSshParameters returned.
        /// </summary>
        private ScanResult ScanLinux(List<ParameterItem> parameters)
        {
            // On a pass this returns an object without ErrorTitle, which then serves as the result
            // of the whole scan. It runs outside the try below, so an exception here reaches the
            // caller of Scan.
            ScanResult result = CheckSshParameters(parameters);
            // ErrorTitle is the only signal checked, and both rejection paths of
            // CheckSshParameters set it.
            if (!string.IsNullOrEmpty(result.ErrorTitle))
            {
                return result;
            }

            try
            {
                // Positions 0 to 6 follow the Linux field list in Initialize: address, login,
                // password, passphrase, sudo password, private key, port.
                string address = parameters[0].Value;
                string login = parameters[1].Value;
                string pw = parameters[2].Value;
                string passphrase = parameters[3].Value;
                string sudoPw = parameters[4].Value;
                string privateSshKey = parameters[5].Value;
                // A blank port means 22; any other value was already proven to parse as an int by
                // CheckSshParameters. Example: "2222" gives 2222 and "" gives 22.
                int port = string.IsNullOrWhiteSpace(parameters[6].Value) ? 22 : Convert.ToInt32(parameters[6].Value);
                
                // Kept in a variable because this one parser instance serves both SystemCommands
                // and SystemWebCalls below.
                var systemParser = new SystemParser();
                // Dependency graph built by hand: each orchestrator wraps command objects, and
                // each command object pairs a parser with a validator. The Smbios command helpers
                // and their validators are created anew for each orchestrator rather than shared,
                // and the date-dependent parsers receive a DummyDateTimeService instead of the
                // injected service.
                var linuxScanningClient = new LinuxScanningClient(
                    new LinuxScanning(
                        new PciCardOrchestrator(
                            new PciCardCommands(
                                new PciCardParser(new PciCardParsersCommon()),
                                new PciCardCommandsValidator(new CommonCommandsValidator()))),
                        new GraphicsCardOrchestrator(
                            new GraphicsCardCommands(
                                new GraphicsCardParser(new PciCardParsersCommon()),
                                new GraphicsCardCommandsValidator(new CommonCommandsValidator()))),
                        new HardDiskOrchestrator(
                            new HardDiskCommands(new HardDiskParser(),
                                new HardDiskCommandsValidator(new CommonCommandsValidator()))),
                        new OpticalDriveOrchestrator(
                            new OpticalDriveCommands(
                                new OpticalDriveParser(new HalCommandParsersCommon()),
                                new HalCommandsCommon(),
                                new OpticalDriveCommandsValidator(new CommonCommandsValidator()))),
                        new SoftwareOrchestrator(
                            new SoftwareCommands(
                                new SoftwareParser(new DummyDateTimeService()),
                                new SoftwareCommandsValidator(new CommonCommandsValidator())),
                            new FileInfoCommands(
                                new FileInfoParser(),
                                new FileInfoCommandsValidator(new CommonCommandsValidator()))),
                        new VolumeOrchestrator(
                            new VolumeCommands(
                                new VolumeParser(new HalCommandParsersCommon()),
                                new HalCommandsCommon(),
                                new VolumeCommandsValidator(new CommonCommandsValidator()))),
                        new SoundCardOrchestrator(
                            new SoundCardCommands(
                                new SoundCardParser(
                                    new HalCommandParsersCommon(),
                                    new PciCardParsersCommon()),
                                new HalCommandsCommon(),
                                new SoundCardCommandsValidator(new CommonCommandsValidator()))),
                        new SystemOrchestrator(
                            new SystemCommands(
                                systemParser,
                                new HalCommandsCommon(),
                                new PrtconfCommandCommon(new ProcessorCommandsValidator(new CommonCommandsValidator())),
                                new MachinfoCommandCommon(
                                    new ProcessorCommandsValidator(new CommonCommandsValidator())),
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new SystemCommandsValidator(new CommonCommandsValidator())),
                            new SystemWebCalls(systemParser)),
                        new NetworkDetectionOrchestrator(
                            new NetworkDetectionCommands(new NetworkDetectionParser())),
                        new BaseboardOrchestrator(
                            new BaseboardCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new BaseboardParser())),
                        new SmbiosCommandsOrchestrator(
                            new SmbiosCommandsCommon(
                                new SmbiosCommandsParsersCommon(),
                                new SmbiosCommandsCommonValidator(new CommonCommandsValidator()))),
                        new BiosOrchestrator(
                            new BiosCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new BiosParser(new DummyDateTimeService()))),
                        new EnclosureOrchestrator(
                            new EnclosureCommands(
                                new SmbiosCommandsCommon(new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new EnclosureParser())),
                        new MemoryControllerOrchestrator(
                            new MemoryControllerCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new MemoryControllerParser())),
                        new MemoryDeviceOrchestrator(
                            new MemoryDeviceCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new MemoryDeviceParser())),
                        new MemoryModuleOrchestrator(
                            new MemoryModuleCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new MemoryModuleParser())),
                        new ProcessorOrchestrator(
                            new ProcessorCommands(
                                new SmbiosCommandsCommon(
                                    new SmbiosCommandsParsersCommon(),
                                    new SmbiosCommandsCommonValidator(new CommonCommandsValidator())),
                                new ProcessorParser(),
                                new PrtconfCommandCommon(new ProcessorCommandsValidator(new CommonCommandsValidator())),
                                new MachinfoCommandCommon(
                                    new ProcessorCommandsValidator(new CommonCommandsValidator())),
                                new ProcessorCommandsValidator(new CommonCommandsValidator()))),
                        new FileInfoOrchestrator(
                            new FileInfoCommands(
                                new FileInfoParser(),
                                new FileInfoCommandsValidator(new CommonCommandsValidator()))),
                        new UserOrchestrator(
                            new UserCommands(
                                new UserParser(),
                                new UserCommandsValidator(new CommonCommandsValidator()))),
                        new GroupOrchestrator(
                            new GroupCommands(
                                new GroupParser(),
                                new GroupCommandsValidator(new CommonCommandsValidator()))),
                        new UserLogonOrchestrator(new UserLogonCommands(new UserLogonParser())),
                        new SshOrchestrator(),
                        new DnsOrchestrator()),
                    new ScanLogger());
                
                // The session object comes from SshHelper; only its timeout and text encoding are
                // set here before connecting.
                var sshHelper = new SshHelper();
                var ssh = sshHelper.CreateNewSsh();
                // 30 * 1000 is 30000, a 30-second session timeout expressed in milliseconds.
                ssh.Timeout = Convert.ToInt32(30 * 1000);
                // Output read through the session is decoded as UTF-8.
                ssh.Encoding = Encoding.UTF8;
                // Connect runs before login; a failure here, such as an unreachable host or closed
                // port, lands in the catch below with its message as Error.
                ssh.Connect(address, port);
                // A non-empty password selects password login; otherwise key login is used.
                // CheckSshParameters has already rejected a password combined with any key field.
                if (!string.IsNullOrEmpty(pw))
                {
                    ssh.Login(login, pw);
                }
                else
                {
                    // The pasted key text is passed as ASCII bytes together with the passphrase,
                    // which may be empty.
                    var sshKey = new SshPrivateKey(Encoding.ASCII.GetBytes(privateSshKey), passphrase);
                    ssh.Login(login, sshKey);
                }
                
                // A fresh ScanningAsset built with a DummyTranslator is handed to the client for
                // this one scan.
                var scanningAsset = new ScanningAsset(new DummyTranslator());

                // The first argument to ScanLinux is the sudo password when one was entered,
                // otherwise the login password; with key login and no sudo password it is the
                // empty password field.
                string tempScanIp = string.IsNullOrWhiteSpace(sudoPw) ? pw : sudoPw;

                // The last two arguments are passed as null for this tool run.
                LinuxScanResult linuxScanResult = linuxScanningClient.ScanLinux(tempScanIp, ssh, 
                    scanningAsset, null, null);

                // Success is set only after serialization, so an exception anywhere before it
                // leaves Success at its default and fills Error.
                result.Result = JsonConvert.SerializeObject(linuxScanResult);
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack trace is not returned.
                result.Error = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Checks the SSH-specific rules that the blank check in Scan cannot express. When all pass
        /// it returns a fresh ScanResult with no ErrorTitle; otherwise it returns a ready failure
        /// result with ErrorTitle and Error for the first rule broken.
        /// </summary>
        private ScanResult CheckSshParameters(IReadOnlyList<ParameterItem> parameters)
        {
            var result = new ScanResult();

            string passwordValue = parameters[2].Value;
            string passphraseValue = parameters[3].Value;
            string sudoPasswordValue = parameters[4].Value;
            string privateKeyValue = parameters[5].Value;
            string portValue = parameters[6].Value;
            // Password login and key login are exclusive: any non-empty passphrase, sudo password
            // or private key counts as the key side.
            bool passwordFieldAvailable = !string.IsNullOrEmpty(passwordValue);
            bool certificateFieldAvailable =
                new[] {passphraseValue, sudoPasswordValue, privateKeyValue }
                    .Any(x => !string.IsNullOrEmpty(x));
            // Blank is allowed, because ScanLinux falls back to 22, but non-blank text must parse
            // as an int; "22a" fails, and "99999999999" fails too because it overflows Int32.
            bool portIsNotNumber = !string.IsNullOrWhiteSpace(portValue) && !int.TryParse(portValue, out _);
            
            // Checked before the port, so a request that breaks both rules reports only the field
            // combination.
            if (passwordFieldAvailable && certificateFieldAvailable)
            {
                return new ScanResult
                {
                    Success = false,
                    ErrorTitle = "Incorrect field combination",
                    Error = "You cannot combine the password field with Passphrase, Private SSH key or Sudo Password." +
                            " The later 3 are for SSH Certificate." +
                            " Either use Login/Password or Login/Passphrase/Private SSH key/Sudo Password."
                };
            }
            
            if (portIsNotNumber)
            {
                return new ScanResult
                {
                    Success = false,
                    ErrorTitle = "Incorrect Port",
                    Error = "The port has invalid characters. Please use only numbers for the port." +
                            " If the port field is left empty the default port 22 will be used."
                };
            }
            
            // Success stays at its default here; ScanLinux sets it only after the scan itself
            // succeeds.
            return result;
        }
        #endregion

        #region Scan VCenter
        /// <summary>
        /// Scans vCenter through a VCenterV2Client built per call with the injected date service.
        /// </summary>
        private ScanResult ScanVCenter(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                // The client takes user, password, then address, the reverse of the field list
                // where address is item 0.
                VCenter vCenter =
                    new VCenterV2Client(_dateTimeService).ScanVCenter(parameters[1].Value, parameters[2].Value,
                        parameters[0].Value);

                // Any exception from the client skips these lines, leaving Success unset, and its
                // message becomes Error.
                result.Result = JsonConvert.SerializeObject(vCenter);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion

        #region Scan Citrix
        /// <summary>
        /// Scans a Citrix host with host, user and password from items 0 to 2. A MAC-address
        /// blacklist filter, built from a file logger and a blacklist cache, is passed to the
        /// client, and the out status decides the outcome.
        /// </summary>
        private static ScanResult ScanCitrix(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                var citrixClient = new CitrixClient();
                var blacklistFilter = new MacAddressBlackListFilter(
                    new PrineMex.Utilities.Logging.FileLogger(LogSection.Generic),
                    new TsysMacBlacklistCache());
                CitrixPool citrixPool =
                    citrixClient.ScanCitrix(parameters[0].Value, parameters[1].Value, parameters[2].Value,
                        blacklistFilter, out CitrixConnectionResult status);

                // Any status other than Success returns the status's description as Error and
                // discards whatever pool object came back.
                if (status == CitrixConnectionResult.Success)
                {
                    result.Result = JsonConvert.SerializeObject(citrixPool);
                    result.Success = true;
                }
                else
                {
                    result.Error = status.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion

        #region Scan Office 365
        /// <summary>
        /// Legacy Office 365 scan with one user and password. The client's prerequisites are
        /// prepared before scanning, and only the first organization found is returned.
        /// </summary>
        private ScanResult ScanO356(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string user = parameters[0].Value;
                string pw = parameters[1].Value;

                var o365Client = new Office365Client(_dateTimeService, new ClientProxySettingsProvider(), _httpClientFactory);

                // Called on the same client before ScanOffice365.
                o365Client.PerformPrerequisites();
                // The user name fills both of the first two SystemCredential arguments; the local
                // machine name is passed as the second argument to the scan.
                Office365ScanResult scanResult = o365Client.ScanOffice365(new List<SystemCredential>
                {
                    new SystemCredential(user, user, pw)
                }, Environment.MachineName);

                // FirstOrDefault keeps one organization; any further ones are not in the output.
                Office365Organization org = scanResult.Organizations.FirstOrDefault();

                if (org != null)
                {
                    result.Result = JsonConvert.SerializeObject(org);
                    result.Success = true;
                }
                else
                {
                    // With no organization, the scanning target errors become the Error text, one
                    // per line.
                    result.Error = string.Join(Environment.NewLine, scanResult.ScanningTargetErrors);
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan Microsoft 365
        /// <summary>
        /// App-only Microsoft 365 scan. It validates the IDs and the secret-or-thumbprint choice,
        /// builds one credential and scanning target, runs ScanTenants, and returns the
        /// organizations as JSON; if serializing them runs out of memory, it streams them to a
        /// temporary file instead.
        /// </summary>
        private ScanResult ScanMicrosoft365(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                // Positions follow the Microsoft 365 list: client ID, tenant ID, environment,
                // secret, thumbprint.
                string clientId = parameters[0].Value;
                string directoryId = parameters[1].Value;
                string o365Env = parameters[2].Value;
                string clientSecret = parameters[3].Value;
                string certificateThumbPrint = parameters[4].Value;
                
                // The blank check in Scan has already passed, so this rejects only badly formed
                // GUIDs; the ArgumentException message reaches Error through the outer catch.
                if (!Guid.TryParse(clientId, out Guid clientGuid))
                {
                    throw new ArgumentException(
                        "Application (client) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }
                
                if (!Guid.TryParse(directoryId, out Guid directoryGuid))
                {
                    throw new ArgumentException(
                        "Directory (tenant) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }

                // A thumbprint must be exactly 40 characters, the hex length of a SHA-1
                // certificate thumbprint, so 39 or 41 characters throw. Whitespace-only text skips
                // this length check but still counts as filled in the two checks below.
                if (!string.IsNullOrWhiteSpace(certificateThumbPrint) && certificateThumbPrint.Length != 40)
                {
                    throw new ArgumentException("Certificate thumbprint needs to contain 40 characters.");
                }

                // Exactly one of secret and thumbprint must be set: neither throws here, both
                // throw in the next check.
                if (string.IsNullOrEmpty(clientSecret) && string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("At least on of the following fields are required: " +
                                                    $"{Environment.NewLine}Client secret or Certificate thumbprint");
                }
                
                if (!string.IsNullOrEmpty(clientSecret) && !string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("Only one of the following fields may have a value: " +
                                                    $"{Environment.NewLine}Client secret or Certificate thumbprint");
                }
                
                // The scanning manager is composed per call from a new agent and client plus the
                // injected helper and date service.
                var o365ScanningManager = new Office365V2ScanningManager(
                    new Office365V2Agent(_httpClientFactory),
                    new Office365V2Client(),
                    _msCloudServiceHelper, _dateTimeService);

                // The tenant ID travels in Username and the secret in Password, while the parsed
                // client GUID goes into AzureApplicationId.
                var credential = new SystemCredential
                {
                    Name = "Test Tool",
                    Username = directoryId,
                    Password = clientSecret,
                    AzureApplicationId = clientGuid,
                    CertificateThumbprint = certificateThumbPrint,
                };

                // ScanTenants takes credentials grouped by Username, which holds the tenant ID;
                // with one credential this is a single group of one.
                var credentials = new List<SystemCredential> {credential}.GroupBy(x => x.Username)
                    .Select(grp => grp.ToList()).ToList();

                // Fixed label for this tool run.
                var scanningTarget = new Office365V2ScanningTarget
                {
                    Name = "Test Tool",
                };

                // Fixed server label for this tool run, declared as a 64-bit server.
                var scanningProperties = new Office365V2ScanningProperties
                {
                    ServerName = "Running Tests",
                    Is64BitServer = true,
                };

                var scanResult = new Office365ScanResult();
                
                // A blank Environment calls the overload without an environment. Otherwise the
                // text must be an integer that is cast to ExchangeEnvironmentName, so "1" selects
                // the enum member with value 1, and non-numeric text throws a FormatException that
                // becomes Error.
                if (string.IsNullOrEmpty(o365Env))
                {
                    scanResult = o365ScanningManager.ScanTenants(credentials, scanningTarget, scanningProperties);
                }
                else
                {
                    scanResult = o365ScanningManager.ScanTenants(credentials, scanningTarget, scanningProperties, (ExchangeEnvironmentName)Convert.ToInt32(o365Env));
                }

                // Any organization counts as success; with none, each error's Errormsg is joined
                // one per line into Error.
                if (scanResult.Organizations.Any())
                {
                    try
                    {
                        result.Result = JsonConvert.SerializeObject(scanResult.Organizations);
                        result.Success = true;
                    }
                    catch(OutOfMemoryException)
                    {
                        // Streaming through JsonSerializer writes to the file without first
                        // building one large string in memory. The path is fixed in the temp
                        // folder, and FileMode.Create overwrites any earlier result there.
                        string testToolTempFile = Path.Combine(Path.GetTempPath(), "Ralvorix.TestTool.microsoft365.result.json"); ;
                        
                        using(FileStream fs = File.Open(testToolTempFile, FileMode.Create))
                        using(StreamWriter sw = new StreamWriter(fs))
                        using(JsonWriter jw = new JsonTextWriter(sw))
                        {
                            new JsonSerializer().Serialize(jw, scanResult.Organizations);
                        }

                        // The scan itself worked, but Success is false so the caller shows Error,
                        // which names the file path.
                        result.Success = false;
                        result.Error = $"Result is too large to display, it was written to {testToolTempFile}.";
                    }
                }
                else
                {
                    IEnumerable<string> errors = scanResult.Errors.Select(x => x.Errormsg);

                    result.Error = string.Join(Environment.NewLine, errors);
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion

        #region Scan AWS
        /// <summary>
        /// AWS EC2 scan with access key, secret key and region. The credentials are verified first,
        /// and only a Valid check leads to the scan, which is stamped with the current UTC time.
        /// </summary>
        private ScanResult ScanAws(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string accessKey = parameters[0].Value;
                string secretKey = parameters[1].Value;
                string region = parameters[2].Value;

                var awsAgent = new AwsServiceAgent(new ClientProxySettingsProvider());

                // The third argument is passed as null.
                CredentialCheckResult validCredentials =
                    awsAgent.IsValidCredentials(accessKey, secretKey, null, region);

                // Three outcomes: Valid scans, Error gets a fixed connection message, and every
                // other check result returns its enum description.
                if (validCredentials == CredentialCheckResult.Valid)
                {
                    Ec2ScannedData scannedData = awsAgent.Scan(accessKey, secretKey, region, _dateTimeService.GetUtcDateTime());
  
                    result.Result = JsonConvert.SerializeObject(scannedData);
                    result.Success = true;
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    result.Error = "Could not connect to AWS API.";
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion

        #region Scan AzureAD
        /// <summary>
        /// Azure AD scan over Microsoft Graph with a client secret or a certificate. After the same
        /// ID and credential-choice rules as the Microsoft 365 scan, it checks the credential,
        /// scans once, and splits the container's objects by type into devices, groups and users
        /// for the JSON output.
        /// </summary>
        private ScanResult ScanAzureAd(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string clientId = parameters[0].Value;
                string tenantId = parameters[1].Value;
                string clientSecret = parameters[2].Value;
                string certificateThumbPrint = parameters[3].Value;
                // Both come from bool fields that default to "true" and go through bool.Parse
                // below, which accepts "true" or "false" in any letter case and throws
                // FormatException on anything else.
                string scanDisabledDevices = parameters[4].Value;
                string scanDisabledUsers = parameters[5].Value;

                if (!Guid.TryParse(clientId, out Guid clientGuid))
                {
                    throw new ArgumentException(
                        "Application (client) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }
                
                if (!Guid.TryParse(tenantId, out Guid tenantGuid))
                {
                    throw new ArgumentException(
                        "Directory (tenant) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }

                // Same 40-character rule as the Microsoft 365 scan; a whitespace-only thumbprint
                // skips it.
                if (!string.IsNullOrWhiteSpace(certificateThumbPrint) && certificateThumbPrint.Length != 40)
                {
                    throw new ArgumentException("Certificate thumbprint needs to contain 40 characters.");
                }

                if (string.IsNullOrEmpty(clientSecret) && string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("At least on of the following fields are required: " +
                                                    $"{Environment.NewLine}Client Secret or Certificate Thumbprint");
                }
                
                if (!string.IsNullOrEmpty(clientSecret) && !string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("Only one of the following fields may have a value: " +
                                                    $"{Environment.NewLine}Client Secret or Certificate Thumbprint");
                }
                
                // A certificate is looked up only when a thumbprint was entered; with a secret,
                // the credential carries a null certificate.
                X509Certificate2 certificate = string.IsNullOrEmpty(certificateThumbPrint)
                    ? null : this._msCloudServiceHelper.RetrieveCert(certificateThumbPrint, LogSection.AzureAd);
                // Built per call with the injected HTTP client factory.
                var azureAdAgent = new AzureAdAgent(_httpClientFactory);

                AzureAdScanningProperties scanningProperties = new AzureAdScanningProperties()
                {
                    ScanDisabledAzureAdDevices = bool.Parse(scanDisabledDevices),
                    ScanDisabledAzureAdUsers = bool.Parse(scanDisabledUsers)
                };

                // The credential check and the scan both use this one MsGraphCredential.
                MsGraphCredential credential = new MsGraphCredential{
                    ClientId = clientGuid,
                    TenantId = tenantGuid,
                    ClientSecret = clientSecret,
                    Certificate = certificate
                };

                CredentialCheckResult validCredentials = azureAdAgent.IsValidCredential(credential);

                if (validCredentials == CredentialCheckResult.Valid)
                {
                    AzureAdContainer container = azureAdAgent.ScanAzureAd(credential, scanningProperties);
                    
                    // Each object is filtered by its AzureAdObjectType and projected to the typed
                    // member for that type, so devices, groups and users become separate lists.
                    var devices = container.AzureAdObjects.Where(x => x.AzureAdObjectType == AzureAdObjectType.Device).Select(x => x.AzureAdDevice).ToList();
                    var groups = container.AzureAdObjects.Where(x => x.AzureAdObjectType == AzureAdObjectType.Group).Select(x => x.AzureAdGroup).ToList();
                    var users = container.AzureAdObjects.Where(x => x.AzureAdObjectType == AzureAdObjectType.User).Select(x => x.AzureAdUser).ToList();
                    var groupMemberships = container.AzureAdGroupMemberships.ToList();
                    var azureAdOrganization = container.AzureAdOrganization;

                    // An anonymous object gives the JSON fixed top-level names: Devices, Groups,
                    // Users, GroupMemberships and AzureAdOrganization.
                    result.Result = JsonConvert.SerializeObject(new
                    {
                        Devices = devices,
                        Groups = groups,
                        Users = users,
                        GroupMemberships = groupMemberships,
                        AzureAdOrganization = azureAdOrganization,
               
                    });
                    result.Success = true;
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    // Failed checks are also written to the AzureAd log section, not only returned
                    // to the caller.
                    result.Error = "Could not connect to Microsoft Graph API.";
                    Logger.LogSection(LogSection.AzureAd, LogLevel.Error, "Could not connect to Microsoft Graph API");
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                    Logger.LogSection(LogSection.AzureAd, LogLevel.Error, validCredentials.GetDescription());
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan Azure
        /// <summary>
        /// Azure resource scan with a client secret. The tenant and client IDs must be GUIDs, and
        /// so must the subscription ID when given; the credential is checked against that
        /// subscription, then either the default or the named subscription is scanned into resource
        /// groups.
        /// </summary>
        private ScanResult ScanAzure(IReadOnlyList<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string clientId = parameters[0].Value;
                string tenantId = parameters[1].Value;
                string clientSecret = parameters[2].Value;
                string subscriptionId = parameters[3].Value;
                
                // Built before validation; nothing is called on it until the checks below pass.
                var azureAgent = new AzureServiceAgent(_httpClientFactory);

                // The tenant ID is validated before the client ID here, so a request with both
                // malformed reports the tenant first.
                if (!Guid.TryParse(tenantId, out Guid tenantGuid))
                {
                    throw new ArgumentException("Directory (tenant) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }
                
                if (!Guid.TryParse(clientId, out Guid apiGuid))
                {
                    throw new ArgumentException("Application (client) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }
                
                // An empty subscription is allowed and means the default subscription is scanned.
                if (!string.IsNullOrEmpty(subscriptionId) && !Guid.TryParse(subscriptionId, out Guid subscriptionGuid))
                {
                    throw new ArgumentException("Subscription ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }

                // new Guid(clientId) cannot fail here because the TryParse above succeeded; the
                // tenant ID travels as Username and the secret as Password.
                CredentialCheckResult validCredentials = azureAgent.IsValidCredential(
                    new SystemCredential
                    {
                        Username = tenantId,
                        AzureApplicationId = new Guid(clientId),
                        Password = clientSecret
                    }, subscriptionId);

                if (validCredentials == CredentialCheckResult.Valid)
                {
                    IList<ResourceGroup> scannedData;
                    // The scan methods receive the raw ID strings, not the parsed GUIDs.
                    if (string.IsNullOrEmpty(subscriptionId))
                    {
                        scannedData = azureAgent.ScanDefaultSubscription(tenantId, clientId, clientSecret);
                    }
                    else
                    {
                        scannedData = azureAgent.ScanSubscription(tenantId, clientId, clientSecret, subscriptionId);
                    }

                    result.Result = JsonConvert.SerializeObject(scannedData);
                    result.Success = true;
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    // A connection failure yields a fixed message; other non-valid results return
                    // their enum description.
                    result.Error = "Could not connect to Azure API.";
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan Intune
        /// <summary>
        /// Legacy Intune scan with an application ID and a user's email and password, using the
        /// injected agent for both the credential check and the container scan.
        /// </summary>
        private ScanResult ScanIntune(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string appId = parameters[0].Value;
                string username = parameters[1].Value;
                string password = parameters[2].Value;

                if (!Guid.TryParse(appId, out _))
                {
                    throw new ArgumentException(
                        "Application ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }

                // The user name must pass Utils.IsValidEmailAddress before any network call.
                if (!Utils.IsValidEmailAddress(username))
                {
                    throw new ArgumentException("Invalid email address.");
                }
                
                // Guid.Parse cannot fail here since TryParse above succeeded for the same text.
                CredentialCheckResult validCredentials = _intuneAgent.IsValidCredential(
                    new SystemCredential("Intune", username, password)
                    {
                        IntuneApplicationId = Guid.Parse(appId)
                    });

                if (validCredentials == CredentialCheckResult.Valid)
                {
                    var scannedData = _intuneAgent.ScanIntuneContainer(username, Guid.Parse(appId), password);
                    // A valid credential can still produce a null container, which is reported as
                    // a generic error.
                    if (scannedData != null)
                    {
                        result.Result = JsonConvert.SerializeObject(scannedData);
                        result.Success = true;
                    }
                    else
                    {
                        result.Error = "Unknown error occurred";
                    }
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    result.Error = "Could not connect to Intune.";
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan Intune
        /// <summary>
        /// Intune V2 scan over Microsoft Graph: the same GUID, thumbprint and secret-or-certificate
        /// rules as the Azure AD scan, then one credential check and one container scan with an
        /// IntuneV2Agent built per call.
        /// </summary>
        private ScanResult ScanIntuneV2(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string clientId = parameters[0].Value;
                string tenantId = parameters[1].Value;
                string clientSecret = parameters[2].Value;
                string certificateThumbPrint = parameters[3].Value;
              
                if (!Guid.TryParse(clientId, out Guid clientGuid))
                {
                    throw new ArgumentException(
                        "Application (client) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }
                
                if (!Guid.TryParse(tenantId, out Guid tenantGuid))
                {
                    throw new ArgumentException(
                        "Directory (tenant) ID must be a valid Guid (format XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX).");
                }

                if (!string.IsNullOrWhiteSpace(certificateThumbPrint) && certificateThumbPrint.Length != 40)
                {
                    throw new ArgumentException("Certificate thumbprint needs to contain 40 characters.");
                }

                if (string.IsNullOrEmpty(clientSecret) && string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("At least on of the following fields are required: " +
                                                    $"{Environment.NewLine}Client secret or Certificate thumbprint");
                }
                
                if (!string.IsNullOrEmpty(clientSecret) && !string.IsNullOrEmpty(certificateThumbPrint))
                {
                    throw new ArgumentException("Only one of the following fields may have a value: " +
                                                    $"{Environment.NewLine}Client secret or Certificate thumbprint");
                }
                
                // The certificate lookup is logged under the IntuneV2 section and is skipped when
                // no thumbprint was entered.
                X509Certificate2 certificate = string.IsNullOrEmpty(certificateThumbPrint)
                    ? null : this._msCloudServiceHelper.RetrieveCert(certificateThumbPrint, LogSection.IntuneV2);
                
                var intuneAgentV2 = new IntuneV2Agent(_httpClientFactory, _dateTimeService);

                MsGraphCredential credential = new MsGraphCredential
                {
                    ClientId = clientGuid,
                    TenantId = tenantGuid,
                    ClientSecret = clientSecret,
                    Certificate = certificate
                };

                CredentialCheckResult validCredentials = intuneAgentV2.IsValidCredential(credential);

                if (validCredentials == CredentialCheckResult.Valid)
                {
                    IntuneContainer scannedData = intuneAgentV2.ScanIntuneContainer(credential);
                    
                    result.Result = JsonConvert.SerializeObject(scannedData);
                    result.Success = true;
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    result.Error = "Could not connect to Microsoft Graph API.";
                    // Failed checks are also written to the IntuneV2 log section.
                    Logger.LogSection(LogSection.IntuneV2, LogLevel.Error, "Could not connect to Microsoft Graph API");
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                    Logger.LogSection(LogSection.IntuneV2, LogLevel.Error, validCredentials.GetDescription());
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan Exchange
        /// <summary>
        /// Exchange scan of one host with one credential. Success is decided by whether the result
        /// has a Server; without one, the scanning target errors become Error, one per line. There
        /// is no try block here, so an exception from the client reaches the caller of Scan.
        /// </summary>
        private static ScanResult ScanExchange(List<ParameterItem> parameters)
        {
            var exchangeClient = new ExchangeClient();
            var result = new ScanResult();

            ExchangeScanResult exchange = exchangeClient.ScanAndParseExchange(parameters[0].Value,
                new List<SystemCredential> { new SystemCredential("Exchange", parameters[1].Value, parameters[2].Value) });

            if(exchange.Server != null)
            {
                result.Result = JsonConvert.SerializeObject(exchange);
                result.Success = true;
            }
            else
            {
                result.Error = string.Join(Environment.NewLine, exchange.ScanningTargetErrors);
            }

            return result;
        }
        #endregion
        
        #region Scan ChromeOS
        /// <summary>
        /// ChromeOS device scan through the Google API with an account and a JSON key. After a
        /// valid credential check, devices arrive in batches, and each device is serialized on its
        /// own and appended to a JSON array built by hand.
        /// </summary>
        private static ScanResult ScanChromeOs(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string user = parameters[0].Value;
                string jsonKey = parameters[1].Value;

                // One proxy settings provider is shared by the new HttpClientFactory and the
                // agent; the injected factory is not used here.
                var clientProxySettingsProvider = new ClientProxySettingsProvider();
                var chromeOsServiceAgent =
                    new ChromeOsServiceAgent(new HttpClientFactory(clientProxySettingsProvider),
                        clientProxySettingsProvider);
                var cresult = chromeOsServiceAgent.IsValidCredential(new SystemCredential
                {
                    Username = user,
                    JsonKey = jsonKey
                });

                if (cresult == CredentialCheckResult.Valid)
                {
                    // The array is written device by device as batches arrive. Example: batches
                    // [a] and [b, c] produce "[a,b,c]", and no devices produce "[]".
                    var builder = new StringBuilder();
                    builder.Append("[");
                    var isFirst = true;
                    foreach (var devices in chromeOsServiceAgent.ScanChromeOsDevices(user, jsonKey))
                    {
                        foreach (var device in devices)
                        {
                            // isFirst suppresses the comma before the very first device across all
                            // batches, not once per batch.
                            if (isFirst)
                            {
                                isFirst = false;
                                builder.Append(JsonConvert.SerializeObject(device));
                            }
                            else
                            {
                                builder.Append("," + JsonConvert.SerializeObject(device));
                            }
                        }
                    }

                    builder.Append("]");
                    result.Result = builder.ToString();
                    result.Success = true;
                }
                else if (cresult == CredentialCheckResult.Error)
                {
                    // A connection failure yields a fixed message; other non-valid results return
                    // their enum description.
                    result.Error = "Could not connect to Google API.";
                }
                else
                {
                    result.Error = cresult.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion

        #region Scan AirWatch
        /// <summary>
        /// AirWatch scan: the credential (user, password, server URL, API key) is checked, then the
        /// scan runs with a basic-auth token built from user and password.
        /// </summary>
        private ScanResult ScanAirWatch(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                string username = parameters[0].Value;
                string password = parameters[1].Value;
                string serverUrl = parameters[2].Value;
                string apiKey = parameters[3].Value;

                CredentialCheckResult validCredentials = _airWatchServiceAgent.IsValidCredential(
                    new SystemCredential
                    {
                        Username = username,
                        Password = password,
                        ApiURL = serverUrl,
                        ApiKey = apiKey
                    });

                if (validCredentials == CredentialCheckResult.Valid)
                {
                    // Standard HTTP basic-auth form: Base64 of the UTF-8 bytes of "user:password";
                    // for example user "u" and password "p" give "dTpw".
                    string encodedBasicAuth = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                    var scannedData = _airWatchServiceAgent.Scan(encodedBasicAuth, serverUrl, apiKey);

                    result.Result = JsonConvert.SerializeObject(scannedData);
                    result.Success = true;
                }
                else if (validCredentials == CredentialCheckResult.Error)
                {
                    result.Error = "Could not connect to AirWatch API.";
                }
                else
                {
                    result.Error = validCredentials.GetDescription();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan WindowCluster
        /// <summary>
        /// Windows cluster scan in two phases: Hyper-V event logs for the last 30 days through
        /// WindowsClusterLogClient, then cluster details over WMI in root\MSCluster. Log errors end
        /// the scan before WMI is queried; otherwise the JSON combines cluster name, FQDN, IP
        /// address and logs.
        /// </summary>
        private ScanResult ScanWindowsCluster(List<ParameterItem> parameters)
        {
            var result = new ScanResult();

            try
            {
                var clusterAgent = new WindowsClusterLogClient(new HyperVManager());
                var windowsClusterNodeManager = new WmiWindowsClusterNodeManager();
                var windowsClusterNode = new WindowsClusterNode();
                // One credential built from items 1 and 2 serves both the log scan and the WMI
                // connection.
                var credentials = new List<SystemCredential>
                {
                    new SystemCredential("Windows", parameters[1].Value, parameters[2].Value)
                };
                
                // WMI path built from the device name, e.g. "node1" gives \\node1\root\MSCluster.
                var managementScope = new ManagementScope(@"\\" + parameters[0].Value + @"\root\MSCluster");
                // One-minute WMI timeout; the password is converted to a SecureString for the
                // connection options.
                var connectionOptions = new ConnectionOptions()
                {
                    Timeout = new TimeSpan(0, 1, 0),
                    Username = credentials.First().Username,
                    SecurePassword = credentials.First().Password.StringToSecureString()
                };

                // Two separate reads of the database time: with end at time T, start is about T
                // minus 30 days.
                DateTime end = _dateTimeService.GetDatabaseDateTime();
                DateTime start = _dateTimeService.GetDatabaseDateTime().AddDays(-30);

                var winEventLogs =
                    clusterAgent.ScanWindowsClusterHyperVLogs(parameters[0].Value, credentials, windowsClusterNode,
                        start,
                        end);

                // Any log error ends the scan with Success false; string.Concat joins the errors
                // with no separator between them.
                if (winEventLogs.ScanningTargetErrors.Count > 0)
                {
                    result.Success = false;
                    result.Error = string.Concat(winEventLogs.ScanningTargetErrors);
                    return result;
                }

                var cluster =
                    windowsClusterNodeManager.ScanWindowsCluster(managementScope, connectionOptions);
                
                // A null cluster leaves Success false and no Error text.
                if (cluster != null)
                {
                    var data = new
                    {
                        Name = cluster.Name,
                        Fqdn = cluster.Fqdn,
                        IPAddress = cluster.IpAddress,
                        Logs = winEventLogs.Logs,
                    };
                    result.Success = true;
                    // With no log entries Success is true but Result stays unset, so the cluster
                    // fields are not returned.
                    if (winEventLogs.Logs.Count <= 0)
                    {
                        return result;
                    }

                    result.Result = JsonConvert.SerializeObject(data);
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }

            return result;
        }
        #endregion
        
        #region Scan SCCM
        /// <summary>
        /// SCCM scan of one server. The username fills both the credential's name and its user
        /// name, the bool field picks the scan items, and any scanning target error turns the
        /// result into a failure that lists each error on its own line.
        /// </summary>
        private static ScanResult ScanSccm(List<ParameterItem> parameters)
        {
            var result = new ScanResult();
            try
            {
                var sccm = new SccmServiceAgent();
                var credentials = new List<SystemCredential>
                {
                    new SystemCredential(parameters[1].Value, parameters[1].Value, parameters[2].Value)
                };
                // bool.Parse of the fourth field: "true" sends a list holding only
                // SccmScanItem.Software, "false" sends null, and any other text throws and is
                // reported as Error.
                var scanItems = bool.Parse(parameters[3].Value)
                    ? new List<SccmScanItem> { SccmScanItem.Software }
                    : null;

                var sccmScanResult = sccm.Scan(parameters[0].Value, credentials, scanItems);

                // An empty error list is the only success condition; the scanned server is then
                // serialized.
                if (sccmScanResult.ScanningTargetErrors.Count == 0)
                {
                    result.Success = true;
                    result.Result = JsonConvert.SerializeObject(sccmScanResult.SccmServer);
                }
                else
                {
                    result.Success = false;
                    result.ErrorTitle = "Error occurred";
                    result.Error = $"Errors occurred scanning SCCM target {parameters[0].Value}";
                    foreach (var error in sccmScanResult.ScanningTargetErrors)
                    {
                        // Example: two errors give the header line followed by two more lines, one
                        // per error.
                        result.Error = $"{result.Error}\n{error}";
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }
            return result;
        }
        #endregion

        #region Scan LAPS
        /// <summary>
        /// Tests LAPS end to end: reads the local admin credentials for a target from the domain
        /// controller, then tries WMI and PowerShell connections with them. Result is always a JSON
        /// array of progress messages, whatever the outcome, and Success reflects only the LAPS
        /// lookup, never the connection tests.
        /// </summary>
        private static ScanResult ScanLaps(List<ParameterItem> parameters)
        {
            var result = new ScanResult();
            List<string> info = new List<string>();
            try
            {
                var user = parameters[0].Value;
                // The password is converted to a SecureString before it reaches the LAPS client.
                var password = CommonFunctions.CreateSecureString(parameters[1].Value);
                var domainController = parameters[2].Value;
                var lapsGPO = parameters[3].Value;
                var targetMachine = parameters[4].Value;

                // An IPv4 target is replaced by its DNS name when one resolves; when none is
                // found, the address is kept as typed.
                if (IpTools.IsIPv4Address(targetMachine))
                {
                    var host = IpTools.GetDnsNameForIpAddressExcludeScanServerName(targetMachine, string.Empty);
                    if (!string.IsNullOrEmpty(host))
                    {
                        targetMachine = host;
                    }
                }
                
                // Only the first DNS label of the target is passed, so "pc01.corp.local" becomes
                // "pc01".
                var lapsCredentialResult = new LapsClient().GetLocalAdminCredentials(domainController, lapsGPO, user, password, targetMachine.Split('.').First());

                result.Success = lapsCredentialResult.Successful;
                // From here on, messages are appended to the list the LAPS client returned.
                info = lapsCredentialResult.Info;
                // A failed lookup adds a not-found message and returns that same message as Error.
                if (!result.Success)
                {
                    info.Add($"No LAPS credentials found for {targetMachine}.");
                    result.Error = info.Last();
                }
                else if (lapsCredentialResult.Result != null)
                {
                    info.Add($"LAPS credentials found for {targetMachine}.");
                    TryConnectToWmi(targetMachine, lapsCredentialResult.Result.UserName, lapsCredentialResult.Result.Password, info, true);
                    TryConnectToPowershell(targetMachine, lapsCredentialResult.Result.UserName, lapsCredentialResult.Result.Password, info, true);
                }
                else
                {
                    info.Add($"No LAPS credentials found for {targetMachine}.");
                    result.Error = $"No LAPS credentials found for {targetMachine}.";
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
                info.Add(ex.Message);
            }
            // Serialized after the try, so exception messages added in the catch are part of the
            // output.
            result.Result = JsonConvert.SerializeObject(info);

            return result;
        }
        
        /// <summary>
        /// Connects to root\cimv2 on the target and runs a Win32_OperatingSystem query, appending
        /// exactly one message: a success line, or the exception message plus an FQDN hint.
        /// Explicit credentials are used only when both user name and password are non-empty;
        /// otherwise the connection runs as the current process identity.
        /// </summary>
        private static void TryConnectToWmi(string target, string userName, string password, List<string> info, bool isLaps = false)
        {
            try
            {
                ManagementScope scope;
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    ConnectionOptions options = new ConnectionOptions
                    {
                        Username = userName,
                        Password = password,
                    };
                    scope = new ManagementScope($"\\\\{target}\\root\\cimv2", options);
                }
                else
                {
                    scope = new ManagementScope($"\\\\{target}\\root\\cimv2");
                }

                // Connecting before the query makes an unreachable host or a rejected login fail
                // here with its own message.
                scope.Connect();
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                searcher.Get();
            }
            catch (Exception ex)
            {
                // The LAPS suffix appears only when isLaps is set. ScanRegistry relies on this
                // failure message not containing "Successfully".
                info.Add($"Could not connect to WMI{(isLaps ? RetrievedFromLaps : string.Empty)}: " + ex.Message + TryFqdnInstead(target));
                return;
            }
            // Starts with "Successfully", the word ScanRegistry checks to decide whether to read
            // registry values.
            info.Add($"Successfully connected to {target} via WMI{(isLaps ? RetrievedFromLaps : string.Empty)}.");
        }

        /// <summary>
        /// Tests a remote PowerShell connection through PsRunner.CanConnect and appends one
        /// message. On failure the message starts with the PsTaskStatus member name, followed by
        /// the target and the FQDN hint when it applies.
        /// </summary>
        private static void TryConnectToPowershell(string target, string userName, string password, List<string> info, bool isLaps = false)
        {
            var runner = new PsRunner();
            var credentials = new SecureCredentials(CommonFunctions.CreateSecureString(userName), CommonFunctions.CreateSecureString(password));
            var resultInfo = runner.CanConnect(target, credentials);
            if (resultInfo != PsTaskStatus.Success)
            {
                info.Add($"{Enum.GetName(typeof(PsTaskStatus), resultInfo)}: Powershell connection to " + target +
                         $" failed{(isLaps ? RetrievedFromLaps : string.Empty)}." +
                         TryFqdnInstead(target));
                return;
            }
           
            info.Add($"Successfully connected to {target} via powershell{(isLaps ? RetrievedFromLaps : string.Empty)}");
        }

        private static string TryFqdnInstead(string target)
        {
            return !target.Contains('.') || IpTools.IsIPv4Address(target)
                ? " Try using FQDN instead."
                : string.Empty;
        }
        
        #endregion
        
        #region Registry
        /// <summary>
        /// Tests remote registry reads over WMI: first a WMI connection test, then a fixed set of
        /// OS values and an optional custom key. Result is a JSON array of two elements, the
        /// message list and the collected RegistryData, even when the scan fails.
        /// </summary>
        private static ScanResult ScanRegistry(List<ParameterItem> parameters)
        {
            var result = new ScanResult();
            List<string> info = new List<string>();
            RegistryData foundKeys = new RegistryData();
            try
            {
                string username = parameters[0].Value;
                string password = parameters[1].Value;
                string target = parameters[2].Value;
                // A blank target means the local machine.
                if (string.IsNullOrEmpty(target))
                {
                    target = Environment.MachineName;
                }
                
                string customKey = parameters[3].Value;

                // Credentials are used only if both user name and password were entered; otherwise
                // the current identity connects.
                TryConnectToWmi(target, username, password, info);

                // TryConnectToWmi adds exactly one message to the empty list, so First() is its
                // outcome; the decision rests on the word "Successfully" in that message.
                if (info.First().Contains("Successfully"))
                {
                    result.Success = true;
                    GetOsInfo(target, username, password, info, customKey, foundKeys);
                }
                else
                {
                    result.Error = info.First();
                }
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
                info.Add(ex.Message);
            }
            result.Result = JsonConvert.SerializeObject(new List<object>{info, foundKeys});
            return result;
        }

        /// <summary>
        /// Reads a fixed set of Windows version values through WMI in root\default, storing each
        /// under its label in data.OperatingSystem, then reads the custom key if one was given.
        /// Exceptions are not caught here and reach ScanRegistry's catch.
        /// </summary>
        private static void GetOsInfo(string target, string userName, string password, List<string> info, string customKey, RegistryData data)
        {
            // Labels are unique; the entries whose RegistryValues method receives true are the
            // ones labelled "32 bit".
            var keys = new Dictionary<string, RegistryValue>
            {
                {"WinDir", RegistryValues.WinDir},
                {"SystemRoot", RegistryValues.SystemRoot},
                {"ReleaseId 32 bit", RegistryValues.ReleaseId(true)},
                {"ReleaseId", RegistryValues.ReleaseId(false)},
                {"UBR 32 bit", RegistryValues.Ubr(true)},
                {"UBR", RegistryValues.Ubr(false)},
                {"DisplayVersion 32 bit", RegistryValues.DisplayVersion(true)},
                {"DisplayVersion", RegistryValues.DisplayVersion(false)},
            };
            
            // One-minute WMI timeout; credentials are added only when both parts are present.
            ConnectionOptions options = new ConnectionOptions()
            {
                Timeout = new TimeSpan(0, 1, 0),
            };

            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                options.Username = userName;
                options.Password = password;
            }
            var scope = new ManagementScope($"\\\\{target}\\root\\default", options);
            // Connecting once up front makes an unreachable namespace fail before any value is
            // read.
            scope.Connect();
            foreach (var keyValuePair in keys)
            {
                // The ?. stores an unreadable value as null under its label instead of throwing.
                data.OperatingSystem.Add(keyValuePair.Key, WmiUtils.GetRegistryValueWithWmi(
                    keyValuePair.Value.Key, keyValuePair.Value.Value, scope, options, keyValuePair.Value.RegHive, false)?.ToString());
            }

            if (!string.IsNullOrEmpty(customKey))
            {
                GetCustomRegKey(scope, options, info, customKey, data);
            }
        }

        /// <summary>
        /// Parses a user-typed registry path and reads it. A leading "computer\" prefix is removed
        /// in any letter case; the first remaining segment names the hive and the rest is the key
        /// path. Any problem is logged and added to info rather than failing the scan.
        /// </summary>
        private static void GetCustomRegKey(ManagementScope scope,
            ConnectionOptions options, List<string> info, string customKey, RegistryData data)
        {
            try
            {
                if (customKey.ToLowerInvariant().IndexOf(@"computer\") == 0)
                {
                    customKey = customKey.Substring(@"computer\".Length);
                }
                
                // Splits at the first backslash into at most two parts:
                // "HKEY_LOCAL_MACHINE\SOFTWARE\X\Ver" gives "HKEY_LOCAL_MACHINE" and
                // "SOFTWARE\X\Ver". A path without a backslash has no keys[1], so the indexing
                // below throws and is reported through the catch.
                string[] keys = customKey.Split(new[]{'\\'}, 2);
                RegHive regHive = Regconvertor.ConvertRoot(keys[0]);
                // An unrecognized hive name is reported in info and nothing is read.
                if (regHive == RegHive.HKEY_UNKNOWN)
                {
                    info.Add($"Could not get data for {customKey}: RegHive not recognized.");
                    return;
                }
                data.RegHive = keys[0];
                data.Key = keys[1];
                AddAllCustomData(scope, options, keys[1], regHive, data);

            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                info.Add($"Could not get data for {customKey}: " + e.Message);
            }
        }

        /// <summary>
        /// Treats the last segment of key as a value name first: "SOFTWARE\X\Ver" reads value "Ver"
        /// under "SOFTWARE\X". If that is empty, the whole path is read as a key's default value
        /// and stored under the name "Default". If both are empty, the path is treated as a key
        /// whose values and subkeys are listed instead.
        /// </summary>
        private static void AddAllCustomData(ManagementScope scope, ConnectionOptions options, string key, RegHive regHive, RegistryData data)
        {
            var splitIndex = key.LastIndexOf('\\');
            string valueName = key.Substring(splitIndex + 1);
            // splitIndex is -1 when there is no backslash and 0 for a leading one; in both cases
            // the whole text is used as the key, while valueName is everything after that index.
            string actualKey = splitIndex > 0 ? key.Substring(0, splitIndex) : key;
            string data1 =
                WmiUtils.GetRegistryValueWithWmi(actualKey, valueName, scope, options, regHive, false)
                    ?.ToString();
            if (string.IsNullOrEmpty(data1))
            {
                valueName = "Default";
                data1 = WmiUtils.GetRegistryValueWithWmi(key, string.Empty, scope, options, regHive, false)
                    ?.ToString();
            }
            if (!string.IsNullOrEmpty(data1))
            {
                // A value found here replaces data.Values with a one-entry dictionary and
                // overwrites data.Key with the parent path.
                data.Key = actualKey;
                data.Values = new Dictionary<string, string>
                {
                    {valueName, data1}
                };
            }
            else
            {
                AddPossibleValues(scope, options, key, regHive, data);
                AddPossibleKeys(scope, options, key, regHive, data);
            }
        }
        

        /// <summary>
        /// Lists value names under key and reads each one, keeping only non-empty results, then
        /// adds the key's default value as "Default" when it has one. A null name list from the WMI
        /// helper counts as empty.
        /// </summary>
        private static void AddPossibleValues(ManagementScope scope, ConnectionOptions options, string key, RegHive regHive, RegistryData data)
        {
            var values = WmiUtils.GetRegistryValuesWithWmi(key, scope, options, regHive, false) ??
                         new List<string>();
            foreach (string name in values)
            {
                string value =
                    WmiUtils.GetRegistryValueWithWmi(key, name, scope, options, regHive, false)
                        ?.ToString();

                if (!string.IsNullOrEmpty(value))
                {
                    data.Values.Add(name, value);
                }
            }

            string data1 =
                WmiUtils.GetRegistryValueWithWmi(key, string.Empty, scope, options, regHive, false)
                    ?.ToString();
            if (!string.IsNullOrEmpty(data1))
            {
                data.Values.Add("Default", data1);
            }
        }

        /// <summary>
        /// Stores the subkey names of key, or an empty list when the WMI helper returns null.
        /// </summary>
        private static void AddPossibleKeys(ManagementScope scope, ConnectionOptions options, string key, RegHive regHive, RegistryData data)
        {
            data.Keys =
                WmiUtils.GetRegistryKeysWithWmi(key, scope, options, regHive, false) ??
                new List<string>();
        }
        #endregion
    }
}
