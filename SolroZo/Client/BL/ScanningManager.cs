/*
 * Runs one agent cycle: it loads the local config, registers the asset through a communication
 * channel, reacts to the asset's server-side status, pulls new configuration, may download and
 * launch an installer, and, when the schedule or a forced scan allows, scans the computer and
 * sends the result as gzipped XML. The EchoIniInfo passed in is changed throughout (asset id,
 * agent key, status, version, timestamps), and within this class it is saved through the
 * IIniFileManager only on the uninstall and update paths. The OS version is detected once in the
 * constructor and reused for every channel. Every early exit returns null, and a non-null result
 * means a scan was taken, whether or not it was sent.
 */
using System;
using System.Linq;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Server.Domain;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Mac;
using Ralvorix.Echo.Client.BL.OsDetection;

namespace Ralvorix.Echo.Client.BL
{
    public class ScanningManager : IScanningManager
    {
        private readonly IUpdateHelper _updateHelper;
        private readonly IConfigSettingsProvider _configSettingsProvider;
        private readonly IFileSystem _fileSystem;
        private readonly ICommunicationFactory _communicationFactory;
        /// <summary>
        /// Filled once in the constructor; its Os family is passed to every channel the factory
        /// creates.
        /// </summary>
        private OperatingSystemVersion _osVersion;
        
        public ScanningManager(IConfigSettingsProvider configSettingsProvider, ICommunicationFactory communicationFactory, IUpdateHelper updateHelper)
        {
            _configSettingsProvider = configSettingsProvider;
            _communicationFactory = communicationFactory;
            _updateHelper = updateHelper;
            _fileSystem = new FileSystem();
            var operatingSystemDetector = new OperatingSystemDetector();
            _osVersion = operatingSystemDetector.GetOperatingSystem();
        }

        public IComputerScanResult ExecuteScan(IAppSettingsClient appSettings, EchoIniInfo iniSettings, IIniFileManager iniFileManager)
        {
            var path = AppDomain.CurrentDomain.BaseDirectory;
            // Status is reset to Running first, so the Updating check further down can only be
            // true if this run's update step set it.
            iniSettings.Status = UpdateStatus.Running;
            var localConfig = _configSettingsProvider.LoadConfigFromFile();
            // Forced on every run, so CreateCompressedScanfile always hands true to XmlGenerator.
            localConfig.NeedsFullRescan = true;

            // The ini URL joins the config's URL list only when it is non-empty, does not contain
            // "servername" in any letter case, and is not already listed, so repeated runs never
            // add duplicates.
            if (!string.IsNullOrEmpty(iniSettings.Url) &&
                    !iniSettings.Url.ToLower().Contains("servername") &&
                    !localConfig.UrlList.Contains(iniSettings.Url)
                )

            {
                localConfig.UrlList.Add(iniSettings.Url);
            }

            // The ini computer name is overwritten with the current machine name whenever the two
            // differ.
            if (iniSettings.ComputerName != Environment.MachineName)
            {
                iniSettings.ComputerName = Environment.MachineName;
            }

            var communicationChannel = _communicationFactory.CreateCommunication(localConfig, iniSettings.AgentKey, iniSettings.AssetId, appSettings.RelayUrl, this._osVersion.Os, appSettings.RelayOnly);
           
            // The channel's runtime type name prefixes the warning logs and decides the agent key
            // rule further down.
            var selectedClientName = communicationChannel.GetType().Name;

            // CreateAsset also writes the id onto the channel, so the status and config calls
            // below run with the channel's AssetId already set.
            var id = CreateAsset(communicationChannel, iniSettings);
            if (id == Guid.Empty)
            {
                Log.Warning(selectedClientName + ": Could not create asset");
                return null;
            }

            // Status starts as Enabled, so an EchoClientException with any message leaves the
            // asset treated as enabled; exceptions of other types propagate out of ExecuteScan.
            var status = AssetStatus.Enabled;
            try
            {
                status = communicationChannel.GetAssetStatus();
            }
            catch (EchoClientException ex)
            {
                if (ex.Message == EchoClientException.AssetNotFound().Message)
                    // asset could not be found on server, needs to be recreated, but asset was just created so all should be fine.
                    status = AssetStatus.Enabled;
            }
            // Only Enabled lets the run continue. Disabled clears the Enabled flag and stops, and
            // Deleted marks the ini as Removing, saves it and starts the uninstaller before
            // returning; any other value falls through like Enabled.
            switch (status)
            {
                case AssetStatus.Enabled:
                    iniSettings.Enabled = true;                    
                    Log.Verbose("Asset is enabled.");
                    break;

                case AssetStatus.Disabled:
                    iniSettings.Enabled = false;
                    Log.Warning(selectedClientName + ": Asset is not enabled.");
                    return null;

                case AssetStatus.Deleted:
                    iniSettings.Status = UpdateStatus.Removing;
                    // The ini is saved before the uninstaller starts, so the Removing status is on
                    // disk while that process runs.
                    iniFileManager.SaveEchoSettings(iniSettings);
                    Uninstall(path);
                    return null;
            }
                      
            Log.Verbose("Retrieving configuration...");
            string configFile = communicationChannel.GetConfigFile();
            // The payload counts as configuration only if it contains the
            // "<ArrayOfDalteLorConfigItem" marker; otherwise the local config stays as loaded.
            if (string.IsNullOrEmpty(configFile) || !configFile.Contains("<ArrayOfDalteLorConfigItem"))
            {
                Log.Warning(selectedClientName + ": No new configuration found.");
            }
            else
            {
                Log.Verbose("Updating local config");
                if (!_configSettingsProvider.UpdateConfigSettings(localConfig, configFile))
                {
                    Log.Warning(selectedClientName + ": Retrieved config file was not valid.");
                }
            }

            // Example: the config has key A and the ini has key B on a channel whose type name
            // contains "Internal", so B is kept; had the ini key been Guid.Empty, A would be
            // taken. Any other channel adopts A whenever A is non-empty and differs from B.
            if (localConfig.AgentKey != Guid.Empty && localConfig.AgentKey != iniSettings.AgentKey)
            {
                if (!selectedClientName.Contains("Internal") ||
                (selectedClientName.Contains("Internal") && iniSettings.AgentKey == Guid.Empty)
                )
                {
                    Log.Verbose(string.Format("New agent key: {0}", localConfig.AgentKey));
                    iniSettings.AgentKey = localConfig.AgentKey;
                }
            }
            
            // An update is attempted only when the config names a version and IUpdateHelper
            // reports that the ini's version needs it.
            if (!string.IsNullOrEmpty(localConfig.DalteLorVersion) && _updateHelper.ClientNeedsUpdate(localConfig.DalteLorVersion, iniSettings.Version) )
            {
                //Update available
                Log.Verbose("Update needed to version " + localConfig.DalteLorVersion);
                // Any exception from downloading or saving the installer is caught, so the run
                // goes on to the schedule check with the ini status unchanged.
                try
                {
                    var installer = communicationChannel.UpdateClient(localConfig.DalteLorVersion);
                    if (installer.Length > 0)
                    {
                        Log.Verbose("Updating...");

                        // Status and version change and are saved only after the installer is
                        // stored, so a failed save leaves the ini at the old version and the run
                        // continues.
                        if (_updateHelper.SaveInstaller(installer, new FileSystem()))
                        {
                            iniSettings.Status = UpdateStatus.Updating;
                            iniSettings.Version = localConfig.DalteLorVersion;
                            iniFileManager.SaveEchoSettings(iniSettings);
                        }
                    }
                    else
                    {
                        Log.Verbose("No installer found");
                    }
                }
                catch (Exception)
                {
                }
            }
            
            // Reaching this with Updating means an installer was saved in this run; the updater is
            // launched and no scan is taken.
            if (iniSettings.Status == UpdateStatus.Updating)
            {
                this.StartRalvorixUpdater(path);
                return null;
            }

            Log.Verbose("Waiting for schedule...");

            
            // An asset that was never sent (LastSent null), or one with ForceScan set, skips the
            // schedule check and always scans.
            if (iniSettings.LastSent.HasValue && !IsTimeToSend(iniSettings.LastSent.Value, localConfig) && !iniSettings.ForceScan)
            {
                return null;
            }

            Log.Verbose("Schedule triggered");
            Log.Verbose("Starting scan");
       
            var sudoPass = iniSettings.SudoPass;
            var inventoryFactory = new InventoryFactory();
            var inventoryComputer = inventoryFactory.GetInventoryComputer(localConfig, iniSettings.DebugLogging);
            // Carries the sudo password from the ini into the inventory scan.
            var shellDataSource = new ShellDataSource(sudoPass, "", "");
            var result = ComputerScanResult(shellDataSource, inventoryComputer, iniSettings);


            // LastScan is stamped even if sending fails, but LastSent changes only on success. The
            // schedule therefore keeps measuring from the last successful send, and a failed send
            // is tried again on the next run once a trigger is due.
            iniSettings.LastScan = DateTime.Now;
            

            // The buffer is always gzipped here because doZip is passed as true.
            var compressedScan = CreateCompressedScanfile(result, localConfig, _fileSystem, true);

            if (communicationChannel.CreateAndSendScan(compressedScan))
            {
                iniSettings.LastSent = DateTime.Now;
                Log.Verbose("Scan has been sent.");
            }
            else
            {
                Log.Verbose(selectedClientName + ": Unable to send the scan.");
            }

            // The result is returned whether or not the send succeeded.
            return result;

        }

        /// <summary>
        /// Returns the inventory computer's result after stamping it with the ini's client version,
        /// so the result carries the installed version.
        /// </summary>
        public IComputerScanResult ComputerScanResult(DataSource source, IInventoryComputer inventoryComputer, EchoIniInfo iniSettings)
        {
            Log.Verbose("Scanning computer...");
            var retVal = inventoryComputer.ScanComputer(source, iniSettings.DebugLogging);
            retVal.DalteLorVersion = iniSettings.Version;
            Log.Verbose("Computerscan completed.");
            return retVal;
        }

        /// <summary>
        /// Serialises the scan with an XmlGenerator set up from the config's version and
        /// full-rescan flag, encodes the XML as UTF-8 and, when doZip is true, gzips the bytes
        /// through the given IFileSystem.
        /// </summary>
        public byte[] CreateCompressedScanfile(IComputerScanResult localScan, IConfigSettings configSettings, IFileSystem fileSystem, bool doZip = true)
        {
            Log.Verbose("Compressing scanfile.");
            var xmlGenerator = new XmlGenerator(configSettings.DalteLorVersion, configSettings.NeedsFullRescan);
            var retVal = xmlGenerator.ToXml(localScan);
            var buffer = System.Text.Encoding.UTF8.GetBytes(retVal);
            if (doZip)
            {
                buffer = fileSystem.GZip(buffer);
            }
            return buffer;
        }

        /// <summary>
        /// Reuses the ini's asset id. When that id is Guid.Empty it generates a new one, marks the
        /// asset enabled and writes the id into the ini. In both cases the channel's AssetId is set
        /// to the returned value.
        /// </summary>
        private Guid CreateAsset(ICommunicationSender communicationChannel, EchoIniInfo iniSettings)
        {
            Guid retval;
            if (iniSettings.AssetId == Guid.Empty)
            {
                // no assetid available, create new assetid.
                retval = Guid.NewGuid();
                communicationChannel.AssetId = retval;
                iniSettings.AssetId = retval;                
                iniSettings.Enabled = true;
                Log.Verbose(string.Format("New AssetId created: {0}.", retval));
            }
            else
            {
                communicationChannel.AssetId = iniSettings.AssetId;
                retval = iniSettings.AssetId;
            }
            return retval;
        }

        /// <summary>
        /// Returns true as soon as any trigger's next run, computed from the last send, lies in the
        /// past; an empty trigger list returns false.
        /// </summary>
        private bool IsTimeToSend(DateTime time, IConfigSettings configSettings)
        {
            var lastSent = time.Ticks;
            // Triggers are tried in order of their Type, and the first one that is due ends the
            // loop.
            foreach (var trigger in configSettings.TriggersList.OrderBy(o => o.Type).ToList())
            {
                // Example: last sent at ticks T and a schedule whose next run is T plus one day;
                // if now is later than that, the method returns true, otherwise the next trigger
                // is tried. A next schedule of zero ticks never counts as due.
                var schedule = ScheduleManager.CreateSchedule(lastSent, trigger.Interval, (byte)trigger.WeekDays, Convert.ToUInt32(trigger.MonthDays));
                var nextTrigger = schedule.GetNextSchedule(lastSent);
                var newDate = new DateTime(nextTrigger);
                if (newDate.Ticks < DateTime.Now.Ticks && newDate.Ticks != 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void StartRalvorixUpdater(string path)
        {
            Log.Verbose("Updating");
            // UseShellExecute is set because the runas verb, which requests elevation, only takes
            // effect through the shell.
            var startInfo = new System.Diagnostics.ProcessStartInfo(path + "\\DalteLor-windows.exe")
            {
                Arguments = "--mode unattended",
                CreateNoWindow = true,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                Verb = "runas",
            };
            // Start returns without waiting, and ExecuteScan returns null right after, so the
            // current run ends while the installer runs.
            System.Diagnostics.Process.Start(startInfo);
        }

        /// <summary>
        /// Launches uninstall.exe from the base directory the same way as the updater, unattended
        /// and elevated, without waiting for it.
        /// </summary>
        private void Uninstall(string path)
        {
            Log.Verbose("Uninstalling");
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(path + "\\uninstall.exe")
            {
                Arguments = "--mode unattended",
                CreateNoWindow = true,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                Verb = "runas",
            };
            System.Diagnostics.Process.Start(startInfo);
        }

    }
}
