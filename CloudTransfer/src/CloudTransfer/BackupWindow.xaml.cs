/*
 * Configures, edits and runs backups of virtual machines, and keeps each backup set as sections of
 * an INI file. The constructor picks the mode from BackupOperation. commandLine reads a saved set,
 * connects and runs one backup on the calling thread with console output. newSet and editSet build
 * the window and load the machine list on a background thread through RefreshVMList and LoadVMs.
 * RunBackup makes a shadow-copy backup here through the static backupVSS, lets the remote service
 * write the backup itself, or streams every file from the service and stores it under
 * choosenBackupPath. Static fields (server, backupVSS, currentBackupType, the pause flag and
 * semaphore) are shared with static handlers that react to command files dropped in path, and all
 * status events pass through HandleStatus only when their ID equals _currentGUID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alphaleonis.Win32.Vss;
using CommonLogic.Components;
using CommonLogic.Components.Backup;
using CommonLogic.Components.Backup.Enums;
using CommonLogic.Components.FileSystem;
using CommonLogic.Const;
using CommonLogic.Enums;
using CommonLogic.Objects;
using ServiceLogic;
using Virtualization.HyperV;

namespace CloudTransfer
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = false)]
    public sealed partial class BackupWindow : Window, INotifyPropertyChanged, UraniumServiceClientCallback
    {
        /// <summary>
        /// The constructor compares operationType only against newSet, commandLine and editSet.
        /// none, the default, enters no branch, so InitializeComponent is never called and only the
        /// fields set before the branches are prepared.
        /// </summary>
        public enum BackupOperation
        {
            /// <summary>
            /// Configure, Execute and Restore share the values of newSet, commandLine and editSet.
            /// Any comparison or switch therefore treats each alias and its partner as the same
            /// operation.
            /// </summary>
            newSet, commandLine, editSet, none,
            // The names the program's commands use.
            Configure = newSet, Execute = commandLine, Restore = editSet
        }

        /// <summary>
        /// RunBackup stores the kind of each run in the static currentBackupType. PauseBackup,
        /// ResumeBackup and AbortBackup switch on it: local drives the backupVSS flags, remoteLocal
        /// forwards the command to the service, and remote controls the download loop in this
        /// process.
        /// </summary>
        public enum BackupType
        {
            local, remote, remoteLocal
        }

        #region Fields
        /// <summary>
        /// Static so the static pause, resume and abort handlers can reach the current service
        /// channel.
        /// </summary>
        private static UraniumServiceClientClient server = null;
        /// <summary>
        /// Folder watched for command files. The watcher copies this value once when it starts,
        /// while the periodic check and DeleteCommandFile read it again on every call.
        /// </summary>
        public static string path = FolderManager.LocalDirectory;
        /// <summary>
        /// Taken by both the 5-second polling loop and the watcher's Created handler around
        /// CheckCommandFiles. Two threads therefore never scan and delete command files at the same
        /// time.
        /// </summary>
        public static object _lock = new object();
        /// <summary>
        /// ID of the current run. The constructor sets it, LoadVMs replaces it with the service
        /// token, and each local run replaces it with a fresh ID. It is the only ID whose status
        /// events reach HandleStatus, and the remote heartbeat, subscribe and backup calls send it
        /// to the service.
        /// </summary>
        private static string _currentGUID = string.Empty;
        /// <summary>
        /// One instance shared by every window and by the static command handlers. Besides running
        /// local shadow-copy backups, its paused, aborted and pauseSemaphore members are also the
        /// pause and abort signals that the remote download loop and OnStreamProgressChanged read.
        /// </summary>
        public static HyperVBackupVSS backupVSS = new HyperVBackupVSS(string.Empty, false);
        /// <summary>
        /// Keeps RunBackup pinging the service every 2 seconds while the service writes a
        /// remoteLocal backup. HandleStatus clears it on error and vmCompleted events, AbortBackup
        /// clears it, and a failed ping clears it too.
        /// </summary>
        private static bool _serviceBackupRunning = false;
        /// <summary>
        /// Set only by PauseBackup for a remote run. It is cleared by resume, by abort and at the
        /// start of each remote download, and the receive loop tests it after every buffer it
        /// writes.
        /// </summary>
        public static bool pauseRemoteBackup = false;
        /// <summary>
        /// Holds the enum default, local, until the first RunBackup sets it. Command files seen
        /// before any run therefore act on the backupVSS flags.
        /// </summary>
        private static BackupType _currentBackupType;
        /// <summary>
        /// Released only by resume and abort. The remote receive loop waits on it while paused.
        /// </summary>
        private static Semaphore _remoteStandardBackupPauseSemaphore;

        private BackupOperation _operation;
        private ObservableCollection<VirtualMachine> _loadedVMs = new ObservableCollection<VirtualMachine>();
        private string _backupSetPath;
        private string _hostname;
        /// <summary>
        /// Window handle that is notified when this window closes. IntPtr.Zero, the default, means
        /// no message is posted.
        /// </summary>
        private IntPtr _callingWindow;
        /// <summary>
        /// Recreated on every LoadVMs call and used only for the local listing and disk loading.
        /// </summary>
        private HyperVClass _machine;
        /// <summary>
        /// Both threads are created again by InitializeWindowThreads before each start.
        /// </summary>
        private Thread getVMsListThread;
        private Thread startBackupThread;
        /// <summary>
        /// Captured on the thread that builds the window. The service notification callbacks post
        /// to it.
        /// </summary>
        private SynchronizationContext ctx;
        /// <summary>
        /// Destination root read from the set. In a remote run, only a value with the share prefix
        /// leads to asking the service whether it can write there itself.
        /// </summary>
        private string _destinationRootDir;
        private string _loadedDomain;
        /// <summary>
        /// In console mode this holds the user name already joined with the domain or the fixed
        /// prefix, exactly as passed to the share connection. RunBackup sends it, with the
        /// password, when it asks the service about the destination.
        /// </summary>
        private string _loadedUser;
        /// <summary>
        /// Console mode stores the decrypted password here. Edit mode first stores the encrypted
        /// text from the set, and replaces it with the decrypted form only when it is not empty.
        /// </summary>
        private string _loadedPassword;
        private bool _loadedUseCurrentCredentials = true;
        /// <summary>
        /// Retention count per VM. Console mode starts it at -1, meaning "not read". Local runs
        /// copy it to backupVSS.backupToSave, remoteLocal runs send it to the service, and streamed
        /// runs use it for the cleanup of old backups.
        /// </summary>
        private int _maximumBackupsToSaveForEachVM;
        private bool _loadedListFolders;
        /// <summary>
        /// Set only on the console path. HandleStatus then writes to the console instead of the
        /// controls and keeps the file and byte counters.
        /// </summary>
        private bool _commandLineMode;
        private string _lastBackupGuid = string.Empty;
        public string remoteBackupGUID = string.Empty;
        private long _currentFileSize = 1L;
        /// <summary>
        /// Host typed in the host box. RefreshVMList stores it in remote mode, and LoadVMs reads it
        /// when it discovers the service.
        /// </summary>
        private string _hostToConnect = string.Empty;
        /// <summary>
        /// Counters shown in console output. Each local run resets them. HandleStatus raises them
        /// on fileCompleted and fileSize events, and only in console mode.
        /// </summary>
        private int _filesCopied;
        private long _bytesCopied;
        private string _currentFileName = string.Empty;
        private string _currentFileSizeText = string.Empty;
        private string _currentVMName = string.Empty;
        /// <summary>
        /// Created without IsBackground, so it is a foreground thread. It keeps the process alive
        /// until its loop sees running set to false.
        /// </summary>
        private Thread _fileWatcherThread;
        /// <summary>
        /// True only while a console run is in progress. The command-file loop keeps going as long
        /// as it stays set.
        /// </summary>
        public bool running;
        /// <summary>
        /// Chooses between the hypervisor on this machine and the remote service in LoadVMs and
        /// RunBackup. The constructor and the two mode radio handlers set it.
        /// </summary>
        private bool _remoteMode;
        /// <summary>
        /// Backing field of choosenBackupPath. Writing this field directly skips the
        /// PropertyChanged notice that the property raises.
        /// </summary>
        public string _choosenBackupPath = string.Empty;
        private string _remoteDomain;
        private string _remoteUser;
        private string _remotePassword;
        private bool _useCurrentCredentials;
        private string _serviceHostName;
        private int _servicePort;
        /// <summary>
        /// Backup ID returned by SetBackup. GetFileList, GetNextFile and ResumeFile all name the
        /// backup by it.
        /// </summary>
        public string backupGuid = string.Empty;
        private string _serviceChallenge = string.Empty;
        /// <summary>
        /// Replaced with a new connector on every window-mode remote load, which also attaches a
        /// status handler and a status position.
        /// </summary>
        private ServiceConnector _connector = new ServiceConnector();
        /// <summary>
        /// Rebuilt by MoveBackupInfoFiles. Each key is a moved info file's new path and each value
        /// its VM folder name. The retention cleanup after a streamed run walks this map.
        /// </summary>
        private Dictionary<string, string> _movedBackupInfos = new Dictionary<string, string>();
        /// <summary>
        /// Console-only option. After a successful run, the folders whose files all succeeded are
        /// printed.
        /// </summary>
        private bool _listBackupFolders;
        public int statusXpos;
        public int statusYpos;
        /// <summary>
        /// Host of the last successful discovery. LoadVMs treats the host as locked when it equals
        /// the host about to be contacted.
        /// </summary>
        public string connectedHost = string.Empty;
        public Thread heartbeatThread;
        /// <summary>
        /// Read by the heartbeat thread under Ping_lock. RunBackup sets it before the heartbeat
        /// starts, and clears it on a refused token, on a failed first download and at the end of a
        /// streamed run.
        /// </summary>
        public bool Pinging = true;
        public object Ping_lock = new object();
        /// <summary>
        /// Callback context reused for the streaming connections. Console mode creates it when it
        /// connects, and RunBackup creates it if it is still null.
        /// </summary>
        public InstanceContext ins;
        /// <summary>
        /// Collects the error messages of one remote run. It is reset when that run starts and
        /// printed at the end when the run failed without an abort.
        /// </summary>
        private StringBuilder exceptions_logger = new StringBuilder();
        #endregion

        #region Constructor
        public BackupWindow(BackupOperation operationType = BackupOperation.none, string backupSetFile = "", string hostAddress = "")
        {
            // Bindings in the window resolve against this object, so loadedVMs and
            // choosenBackupPath are reached by their property names.
            DataContext = this;
            RemoteDomain = string.Empty;
            RemoteUser = string.Empty;
            RemotePassword = string.Empty;
            UseCurrentCredentials = true;
            // Every instance subscribes here. RunBackup removes and re-adds the handler for local
            // runs, and OnWindowClosing removes it when the window closes.
            Logger.StatusEvent += new EventHandler<Logger.StatusEventArgs>(Logger_StatusEvent);
            // A first ID, so status filtering has a value before any run. Local runs and the
            // service token replace it later.
            _currentGUID = Logger.getUniqueID(StringLookup.GetString(-588356618));
            loadedVMs = new ObservableCollection<VirtualMachine>();
            // Empty host or file arguments leave backupHostName and backupSetPath unset.
            if (hostAddress.Length > 0)
            {
                backupHostName = hostAddress;
            }
            if (backupSetFile.Length > 0)
            {
                backupSetPath = backupSetFile;
            }
            // Captured before any branch, on the thread that builds the window. The notification
            // callbacks post to this context later.
            ctx = SynchronizationContext.Current;
            try
            {
                bool hyperVMissing = false;
                operation = operationType;
                // ServiceHostName starts as the host argument. The edit-mode selection in LoadVMs
                // reads the section named after it until a discovery replaces it.
                ServiceHostName = hostAddress;

                // Console mode: read the backup set, check it, connect, select the saved VMs and
                // disks, run one backup, then drop the share connection. Any early return leaves
                // the window uninitialized.
                if (operationType == BackupOperation.commandLine)
                {
                    _commandLineMode = true;
                    running = true;
                    // Every console setting comes from this one file. Most reads join the section
                    // prefix to hostAddress, so the local and remote sets in one file stay apart.
                    IniFile INI = new IniFile(backupSetPath);
                    try
                    {
                        // The advanced log flag is optional. A missing or unreadable value is
                        // ignored.
                        if (INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588356654)) == StringLookup.GetString(-588469187))
                        {
                            Logger.advancedLog = true;
                        }
                    }
                    catch
                    {
                    }

                    // For a remote host, the saved VM list is checked against its stored SHA-512
                    // of the M-key encryption of that list. OnRunBackupClick writes that hash. An
                    // edited list stops the run before any connection is made.
                    if (hostAddress != StringLookup.GetString(-588382182) && hostAddress != string.Empty)
                    {
                        //BackupSet checksum
                        string encHash = INI.IniReadVeryLongValue(StringLookup.GetString(-588356642) + hostAddress, StringLookup.GetString(-588356696));
                        string actHash = StringHelper.TextAsHex(HashHelper.Sha512(TntCryptoUtils.AES128_Encrypt(INI.IniReadLongValue(StringLookup.GetString(-588356672) + hostAddress,
                            StringLookup.GetString(-588356679)), KeyCollector.RequestKey(KeyCollector.KeyType.M))));
                        if (encHash != actHash)
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588356732)));
                            return;
                        }
                        // Remote sets keep the folder-listing flag in the host's own section.
                        // Local sets read it from the shared section in the else branch.
                        if (INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357015)) == StringLookup.GetString(-588469187))
                        {
                            _listBackupFolders = true;
                        }
                        try
                        {
                            // A port text that does not parse ends the run here, before any
                            // connection is tried.
                            ServicePort = System.Convert.ToInt32(INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588356994)));
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + ex.Message);
                            return;
                        }

                        // Remote mode is switched on only after the checksum and port checks pass.
                        _remoteMode = true;
                        Console.WriteLine(StringLookup.GetString(-588357051) + Translator.GetTrad(StringLookup.GetString(-588357026)) + StringLookup.GetString(-588396463)
                            + hostAddress + StringLookup.GetString(-588465271) + ServicePort.ToString());

                        //Connect to remote service:
                        ins = new InstanceContext(this);
                        // If the saved port fails, the service port is searched for on the host. A
                        // port that is found is written back to the set for the next run. A zero
                        // result rethrows the first error.
                        try
                        {
                            // The first attempt uses the port saved in the set.
                            server = _connector.Connect(hostAddress, ServicePort.ToString(), ins, 1);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // A saved port of 0 skips the notice that the saved port failed
                                // and goes straight to the search.
                                if (ServicePort != 0)
                                {
                                    Console.WriteLine(StringLookup.GetString(-588357051) + Translator.GetTrad(StringLookup.GetString(-588357061)));
                                }
                                new ServiceHelper();
                                ServicePort = _connector.FindServicePort(hostAddress, new InstanceContext(this));
                                if (ServicePort == 0)
                                {
                                    // Thrown inside the inner try, so the catch just below handles
                                    // it. That catch reports the host as unreachable, using the
                                    // first connection error's message.
                                    throw ex;
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588356912)) + StringLookup.GetString(-588396463) + hostAddress);
                                Logger.error(Translator.GetTrad(StringLookup.GetString(-588356912)) + StringLookup.GetString(-588396463) + hostAddress + StringLookup.GetString(-588381845) + e.Message, ServiceEvent.undef, string.Empty);
                                return;
                            }

                            INI.IniWriteValue(StringLookup.GetString(-588356642) + hostAddress, StringLookup.GetString(-588356994), ServicePort.ToString());
                        }
                        // A non-empty string from CheckConnection is an error text and ends the
                        // run.
                        string connectionError = _connector.CheckConnection(server, hostAddress);
                        if (connectionError.Length != 0)
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + connectionError);
                            Logger.error(StringLookup.GetString(-588356944) + connectionError, ServiceEvent.undef, string.Empty);
                            return;
                        }
                    }
                    else
                    {
                        if (INI.IniReadValue(StringLookup.GetString(-588356975), StringLookup.GetString(-588357015)) == StringLookup.GetString(-588469187))
                        {
                            _listBackupFolders = true;
                        }
                        // A local console run needs the hypervisor on this machine.
                        if (!HyperVClass.IsHyperVInstalled())
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588357272)).Replace(StringLookup.GetString(-588357311), StringLookup.GetString(-588357297))
                                + StringLookup.GetString(-588357287) + Translator.GetTrad(StringLookup.GetString(-588357338)));
                            // Environment.Exit ends the whole process with exit code 0 at once.
                            // The return after it is never reached, and nothing else in the
                            // constructor runs.
                            Environment.Exit(0);
                            return;
                        }
                    }
                    // The command-file watcher runs only while running is true, which is reset
                    // after RunBackup returns.
                    _fileWatcherThread = new Thread(new ParameterizedThreadStart(WatchCommandFiles));
                    _fileWatcherThread.Start();
                    Console.WriteLine(StringLookup.GetString(-588357319) + Translator.GetTrad(StringLookup.GetString(-588357360)));

                    // With async false, RefreshVMList calls LoadVMs on this thread, so loadedVMs
                    // is filled before the selection pass below. In remote mode LoadVMs uses the
                    // server connected above instead of discovering the service again.
                    RefreshVMList(false, hostAddress, ServicePort.ToString());

                    // All selections loaded from the hypervisor are cleared first, so only what
                    // the set lists is backed up.
                    foreach (VirtualMachine vm in loadedVMs)
                    {
                        vm.backupEnabled = false;
                        foreach (VirtualHD hd in vm.hdList)
                        {
                            hd.enabledForBackup = false;
                        }
                    }

                    //Get List of VMs in Backup Set
                    foreach (string str2Selected in INI.IniReadLongValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588356679)).Split('|'))
                    {
                        string[] subSet = str2Selected.Split('.');
                        foreach (VirtualMachine vm in loadedVMs)
                        {
                            if (vm.GUID == subSet[0])
                            {   //Set VM to Backup
                                vm.backupEnabled = true;
                                if (subSet.Length <= 1)
                                {
                                    break;
                                }
                                //Set Drives to Backup
                                foreach (VirtualHD hd in vm.hdList)
                                {
                                    // The disk key is rebuilt from the type, the controller number
                                    // and the drive number, joined and passed through cleanString,
                                    // in the same way OnRunBackupClick built the cleaned part it
                                    // saved.
                                    if (subSet.Contains(cleanString(hd.type.ToString() + StringLookup.GetString(-588471962) + hd.controllerNumber.ToString() + StringLookup.GetString(-588471962) + hd.driveNumber.ToString())))
                                    {
                                        hd.enabledForBackup = true;
                                    }
                                }

                                // observableHdList is marked too, because RunBackup's remote
                                // branch copies the enabled disks from each list on its own.
                                foreach (VirtualHD vHD in vm.observableHdList)
                                {
                                    if (subSet.Contains(cleanString(vHD.type.ToString() + StringLookup.GetString(-588471962) + vHD.controllerNumber.ToString() + StringLookup.GetString(-588471962) + vHD.driveNumber.ToString())))
                                    {
                                        vHD.enabledForBackup = true;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    string destinationRootDir = INI.IniReadLongValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357174));
                    // A trailing separator is added so names can be appended directly.
                    if (!destinationRootDir.EndsWith(StringLookup.GetString(-588460500)))
                    {
                        destinationRootDir += StringLookup.GetString(-588460500);
                    }
                    // Only the exact looked-up flag value keeps current credentials. Any other
                    // stored text selects the stored account.
                    UseCurrentCredentials = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357157)) == StringLookup.GetString(-588469187);

                    string domain = string.Empty;
                    string shareHost = string.Empty;
                    bool usedRemote = false;
                    // Cleared first, so a console run with current credentials later sends an
                    // empty user and password to the service.
                    _loadedUser = string.Empty;
                    _loadedPassword = string.Empty;
                    _destinationRootDir = destinationRootDir;

                    if (!UseCurrentCredentials)
                    {
                        // The domain is upper-cased with invariant rules before it is joined to
                        // the user name.
                        domain = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357204)).ToUpperInvariant();
                        string remote = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357248));
                        // The password is stored encrypted with KeyType.C, the key
                        // OnRunBackupClick uses when it saves it, so it decrypts here.
                        string remotePwd = TntCryptoUtils.AES128_Decrypt(INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357222)),
                                           KeyCollector.RequestKey(KeyCollector.KeyType.C));
                        // For a UNC destination, the share host is the text between the leading
                        // prefix and the next backslash. A path with no backslash after the host
                        // makes IndexOf return -1 and Substring throw.
                        if (destinationRootDir.StartsWith(StringLookup.GetString(-588460326)))
                        {
                            shareHost = destinationRootDir.Substring(2);
                            shareHost = shareHost.Substring(0, shareHost.IndexOf('\\'));
                        }
                        else
                        {
                            shareHost = StringLookup.GetString(-588340469);
                        }

                        // With no domain, the user name gets a fixed prefix instead of a domain.
                        if (domain.Length > 0)
                        {
                            remote = domain + StringLookup.GetString(-588460500) + remote;
                        }
                        else
                        {
                            remote = StringLookup.GetString(-588357524) + remote;
                        }
                        // The connection target is only the share host, not the full destination
                        // path. A null result counts as success.
                        PinvokeWindowsNetworking.ErrorClass err = PinvokeWindowsNetworking.connectToRemote(StringLookup.GetString(-588460326) + shareHost, remote, remotePwd);

                        // Kept so RunBackup can pass the same account to the service when it
                        // checks whether the service can reach the destination.
                        _loadedUser = remote;
                        _loadedPassword = remotePwd;

                        // Error 1219 is not fatal: it sets usedRemote, and the existing connection
                        // is left in place at the end. Any other error stops the run.
                        if (err != null && err.num != 1219)
                        {
                            Logger.error(StringLookup.GetString(-588357515) + err.num.ToString() + StringLookup.GetString(-588357585) + err.message, ServiceEvent.undef, string.Empty);
                            Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588357571)) + StringLookup.GetString(-588381845) + err.message
                                + StringLookup.GetString(-588468340) + err.num + StringLookup.GetString(-588468323));
                            return;
                        }

                        if (err != null && err.num == 1219)
                        {
                            usedRemote = true;
                            Logger.alert(StringLookup.GetString(-588357397), ServiceEvent.undef, string.Empty);
                        }
                    }

                    // -1 marks "not read". Local sets keep retention in a shared section, remote
                    // sets in the host's section.
                    _maximumBackupsToSaveForEachVM = -1;
                    try
                    {
                        if (_remoteMode)
                        {
                            _maximumBackupsToSaveForEachVM = System.Convert.ToInt32(INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357477)));
                        }
                        else
                        {
                            _maximumBackupsToSaveForEachVM = System.Convert.ToInt32(INI.IniReadValue(StringLookup.GetString(-588356975), StringLookup.GetString(-588357477)));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588353677) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    //if backup folder doesn't exist, try to create it.
                    try
                    {
                        // Directory.CreateDirectory also creates any missing parent folders of the
                        // destination.
                        if (!Directory.Exists(destinationRootDir))
                        {
                            Directory.CreateDirectory(destinationRootDir);
                        }
                    }
                    catch (Exception ex)
                    {
                        // running is cleared before the return so the command-file loop ends.
                        running = false;
                        Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588353757)) + StringLookup.GetString(-588396463) + destinationRootDir
                            + StringLookup.GetString(-588381845) + ex.Message);
                        return;
                    }

                    // Local backups go to a fixed subfolder of the destination. Remote ones write
                    // directly into it.
                    if (_remoteMode)
                    {
                        choosenBackupPath = destinationRootDir;
                    }
                    else
                    {
                        choosenBackupPath = destinationRootDir + StringLookup.GetString(-588353558);
                    }

                    // The backup runs on this same thread, so the constructor returns only after
                    // it finishes. updateUI is false, so output goes to the console.
                    RunBackup(false);

                    // The watcher loop notices this within its 5-second sleep and exits, which
                    // lets the foreground thread end.
                    running = false;

                    // The share connection is dropped only if this run made it.
                    if (!UseCurrentCredentials && !usedRemote)
                    {
                        PinvokeWindowsNetworking.disconnectRemote(StringLookup.GetString(-588460326) + shareHost);
                    }
                }

                // Window mode for a new set. Controls exist only after InitializeComponent, so
                // every control access in this branch comes after it.
                if (operationType == BackupOperation.newSet)
                {
                    InitializeComponent();
                    MachineInfo.checkFrameworkAndRedist();
                    // A top margin of 31 is the local-mode layout. OnRemoteChecked moves it to 62
                    // and OnLocalChecked back to 31.
                    contentGrid.Margin = new Thickness(0, 31, 0, 0);
                    exitButton.Focus();
                    // Start stays off until LoadVMs finishes a listing and turns it on.
                    startBackupButton.IsEnabled = false;
                    exitButton.Content = Translator.GetTrad(StringLookup.GetString(-588376507));
                    runBackupButton.Content = StringLookup.GetString(-588463410);
                    vmListLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353539));
                    modeLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353622));
                    loadingLabel.Content = Translator.GetTrad(StringLookup.GetString(-588376739)) + StringLookup.GetString(-588376526);
                    browseButton.Content = Translator.GetTrad(StringLookup.GetString(-588353656));
                    credentialsButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353638));
                    connectButton.Content = StringLookup.GetString(-588460467) + Translator.GetTrad(StringLookup.GetString(-588353921)) + StringLookup.GetString(-588460467);
                    retentionLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353970));
                    listFoldersCheckBox.Content = Translator.GetTrad(StringLookup.GetString(-588353990));
                    refreshButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376315));
                    checkAllButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353795));
                    uncheckAllButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353833));
                    remoteRadio.Content = Translator.GetTrad(StringLookup.GetString(-588353873));
                    localRadio.Content = Translator.GetTrad(StringLookup.GetString(-588353862));
                    serviceLocationLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353913)) + StringLookup.GetString(-588465271);
                    hostLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353898));
                    portLabel.Content = Translator.GetTrad(StringLookup.GetString(-588354202));
                    noVMsLabel.Content = Translator.GetTrad(StringLookup.GetString(-588354190));
                    portTextBox.Text = StringLookup.GetString(-588354216);
                    noVMsLabel.Visibility = Visibility.Hidden;
                    loadingBorder.Visibility = Visibility.Hidden;
                    loadingProgressBar.IsIndeterminate = false;

                    // Without the hypervisor here, only remote mode is offered and no initial
                    // local load is started.
                    if (!HyperVClass.IsHyperVInstalled())
                    {
                        localRadio.IsEnabled = false;
                        remoteRadio.IsChecked = true;
                        hyperVMissing = true;
                    }
                    if (!hyperVMissing)
                    {
                        // The first load runs on a background thread. The host text matters only
                        // when remote mode is on.
                        RefreshVMList(true, hostTextBox.Text, string.Empty);
                    }
                }

                // Window mode for editing a set. The same controls are prepared, then the stored
                // values are read and shown.
                if (operationType == BackupOperation.editSet)
                {
                    InitializeComponent();
                    exitButton.Focus();
                    startBackupButton.IsEnabled = false;
                    exitButton.Content = Translator.GetTrad(StringLookup.GetString(-588376507));
                    runBackupButton.Content = StringLookup.GetString(-588463410);
                    vmListLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353539));
                    modeLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353622)) + StringLookup.GetString(-588465271);
                    loadingLabel.Content = Translator.GetTrad(StringLookup.GetString(-588376739)) + StringLookup.GetString(-588376526);
                    browseButton.Content = Translator.GetTrad(StringLookup.GetString(-588353656));
                    credentialsButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353638));
                    connectButton.Content = StringLookup.GetString(-588460467) + Translator.GetTrad(StringLookup.GetString(-588353921)) + StringLookup.GetString(-588460467);
                    retentionLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353970));
                    listFoldersCheckBox.Content = Translator.GetTrad(StringLookup.GetString(-588353990));
                    refreshButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376315));
                    checkAllButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353795));
                    uncheckAllButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588353833));
                    remoteRadio.Content = Translator.GetTrad(StringLookup.GetString(-588353873));
                    localRadio.Content = Translator.GetTrad(StringLookup.GetString(-588353862));
                    serviceLocationLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353913)) + StringLookup.GetString(-588465271);
                    hostLabel.Content = Translator.GetTrad(StringLookup.GetString(-588353898));
                    portLabel.Content = Translator.GetTrad(StringLookup.GetString(-588354202));
                    portTextBox.Text = StringLookup.GetString(-588354216);
                    noVMsLabel.Visibility = Visibility.Hidden;
                    loadingBorder.Visibility = Visibility.Hidden;
                    loadingProgressBar.IsIndeterminate = false;
                    // Host and port are locked while a set is edited. LoadVMs also treats a
                    // disabled host box as a locked host during discovery.
                    hostTextBox.IsEnabled = false;
                    portTextBox.IsEnabled = false;

                    _remoteMode = false;
                    // A host other than the reserved local name puts the window in remote mode
                    // with the host locked. Otherwise hostAddress is set to the local section name
                    // so the reads below use that section.
                    if (hostAddress != StringLookup.GetString(-588382182) && hostAddress != string.Empty)
                    {
                        _remoteMode = true;
                        remoteRadio.IsChecked = true;
                        hostTextBox.Text = hostAddress;
                    }
                    else
                    {
                        if (!HyperVClass.IsHyperVInstalled())
                        {
                            localRadio.IsEnabled = false;
                            remoteRadio.IsChecked = true;
                            hyperVMissing = true;
                        }
                        // From here on hostAddress names the local section, so every read below
                        // uses it.
                        hostAddress = StringLookup.GetString(-588382182);
                    }
                    if (!hyperVMissing)
                    {
                        // The load runs on a background thread while the reads below go on here.
                        // When the load ends, LoadVMs marks the VMs saved in the set by itself.
                        RefreshVMList(true, hostTextBox.Text, string.Empty);
                    }

                    IniFile INI = new IniFile(backupSetPath);
                    try
                    {
                        // Each read below has its own try. A missing or bad value is logged as an
                        // alert, and the remaining values are still read.
                        _destinationRootDir = INI.IniReadLongValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357174));
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354268) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    UpdateCredentialsButton();

                    // The port key is read from the set's own section. A missing value is logged
                    // and the port stays as it was.
                    try
                    {
                        ServicePort = System.Convert.ToInt32(INI.IniReadLongValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588356994)));
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354274) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        // When the set was saved with automatic port, the text box shows the
                        // default text instead of the stored number.
                        if (INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588354096)) == StringLookup.GetString(-588469187))
                        {
                            portTextBox.Text = StringLookup.GetString(-588354216);
                        }
                        else
                        {
                            portTextBox.Text = ServicePort.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354141) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        _loadedDomain = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357204));
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354141) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        _loadedUser = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357248));
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354152) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        _loadedPassword = INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357222));
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354473) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        if (INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357157)) == StringLookup.GetString(-588469187))
                        {
                            _loadedUseCurrentCredentials = true;
                        }
                        else
                        {
                            _loadedUseCurrentCredentials = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354542) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        if (_remoteMode)
                        {
                            _maximumBackupsToSaveForEachVM = System.Convert.ToInt32(INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357477)));
                        }
                        else
                        {
                            _maximumBackupsToSaveForEachVM = System.Convert.ToInt32(INI.IniReadValue(StringLookup.GetString(-588356975), StringLookup.GetString(-588357477)));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588353677) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    try
                    {
                        if (INI.IniReadValue(StringLookup.GetString(-588356672) + hostAddress, StringLookup.GetString(-588357015)) == StringLookup.GetString(-588469187))
                        {
                            _loadedListFolders = true;
                        }
                        else
                        {
                            _loadedListFolders = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.alert(StringLookup.GetString(-588354350) + ex.Message, ServiceEvent.undef, string.Empty);
                    }

                    // Only non-empty loaded values replace the defaults set at the top of the
                    // constructor.
                    if (_destinationRootDir.Length > 0)
                    {
                        backupPathTextBox.Text = _destinationRootDir;
                    }
                    if (_loadedDomain.Length > 0)
                    {
                        RemoteDomain = _loadedDomain;
                    }
                    if (_loadedUser.Length > 0)
                    {
                        RemoteUser = _loadedUser;
                    }
                    // The stored password is encrypted with the C key. It is decrypted only when
                    // not empty.
                    if (_loadedPassword.Length > 0)
                    {
                        RemotePassword = TntCryptoUtils.AES128_Decrypt(_loadedPassword, KeyCollector.RequestKey(KeyCollector.KeyType.C));
                        _loadedPassword = RemotePassword;
                    }
                    // Unlike the text values, this flag is always applied. A failed read leaves
                    // the field at its initial true.
                    UseCurrentCredentials = _loadedUseCurrentCredentials;
                    listFoldersCheckBox.IsChecked = _loadedListFolders;
                    // A failed retention read leaves the field at its earlier value, 0 for a new
                    // window, and the box shows that value.
                    retentionTextBlock.Text = _maximumBackupsToSaveForEachVM.ToString();
                }
            }
            catch (Exception ex)
            {
                // Anything thrown in a branch ends the constructor here. It is logged and printed,
                // and running is cleared so a console watcher loop stops. Controls set before the
                // error keep their state.
                Logger.error(StringLookup.GetString(-588354415) + ex.Message, ServiceEvent.undef, string.Empty);
                Console.WriteLine(StringLookup.GetString(-588381974) + ex.Message);
                running = false;
            }
        }
        #endregion

        #region Properties
        public BackupOperation operation
        {
            get { return _operation; }
            set { _operation = value; }
        }
        /// <summary>
        /// Static because the static command handlers switch on it.
        /// </summary>
        public static BackupType currentBackupType
        {
            get { return _currentBackupType; }
            set { _currentBackupType = value; }
        }
        /// <summary>
        /// Replacing the whole collection raises a change notice. Add and Clear on the existing
        /// collection notify through the collection itself.
        /// </summary>
        public ObservableCollection<VirtualMachine> loadedVMs
        {
            get { return _loadedVMs; }
            set { _loadedVMs = value; RaisePropertyChanged(StringLookup.GetString(-588354707)); }
        }
        public string backupSetPath
        {
            get { return _backupSetPath; }
            set { _backupSetPath = value; }
        }
        public string backupHostName
        {
            get { return _hostname; }
            set { _hostname = value; }
        }
        public IntPtr callingWindow
        {
            get { return _callingWindow; }
            set { _callingWindow = value; }
        }
        private string RemoteDomain
        {
            get { return _remoteDomain; }
            set { _remoteDomain = value; }
        }
        private string RemoteUser
        {
            get { return _remoteUser; }
            set { _remoteUser = value; }
        }
        private string RemotePassword
        {
            get { return _remotePassword; }
            set { _remotePassword = value; }
        }
        private bool UseCurrentCredentials
        {
            get { return _useCurrentCredentials; }
            set { _useCurrentCredentials = value; }
        }
        private string ServiceHostName
        {
            get { return _serviceHostName; }
            set { _serviceHostName = value; }
        }
        private int ServicePort
        {
            get { return _servicePort; }
            set { _servicePort = value; }
        }

        /// <summary>
        /// RunBackup replaces the semaphore at the start of each remote download. ResumeBackup and
        /// AbortBackup release whichever instance is current.
        /// </summary>
        public static Semaphore remoteStandardBackupPauseSemaphore
        {
            get { return _remoteStandardBackupPauseSemaphore; }
            set { _remoteStandardBackupPauseSemaphore = value; }
        }

        /// <summary>
        /// Setting the property raises PropertyChanged so any binding on the path updates.
        /// </summary>
        public string choosenBackupPath
        {
            get { return _choosenBackupPath; }
            set
            {
                _choosenBackupPath = value;

                RaisePropertyChanged(StringLookup.GetString(-588354691));
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        public void RaisePropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Thread operations
        /// <summary>
        /// Left is stored in statusYpos and Top in statusXpos. LoadVMs swaps them back when setting
        /// the connector's status position.
        /// </summary>
        public void InitializeWindowThreads()
        {
            // A Thread object can be started only once, so fresh threads are made here before each
            // load or backup start.
            getVMsListThread = new Thread(new ThreadStart(LoadVMsThread));
            // The backup thread always runs with updateUI true. Console runs call RunBackup(false)
            // directly instead.
            startBackupThread = new Thread(new ThreadStart(() => { RunBackup(true); }));

            try
            {
                // Convert.ToInt32 rounds the double to the nearest integer. If Left or Top is NaN,
                // as it can be before a window is placed, Convert throws and the previous values
                // stay.
                statusYpos = Convert.ToInt32(Left);
                statusXpos = Convert.ToInt32(Top);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the VMs and their information
        /// </summary>
        private void LoadVMs(bool updateUI)
        {
            // The overlay is shown through each control's dispatcher because in window mode this
            // runs on the loader thread.
            if (updateUI)
            {
                loadingBorder.Dispatcher.Invoke(new Action(() =>
                {
                    noVMsLabel.Visibility = Visibility.Hidden;
                    loadingBorder.Visibility = Visibility.Visible;
                }));
            }
            if (updateUI)
            {
                loadingProgressBar.Dispatcher.Invoke(new Action(() => { loadingProgressBar.IsIndeterminate = true; }));
            }
            // Discovery happens only for window-mode remote loads. A console remote load reuses
            // the server already connected in the constructor.
            if (updateUI && _remoteMode)
            {
                _connector = new ServiceConnector();
                _connector.AddStatusHandler(new EventHandler<ServiceConnector.ServiceEventArgs>(OnConnectorStatus));
                _connector.ShowStatus = true;
                _connector.StatusTop = statusXpos;
                _connector.StatusLeft = statusYpos;

                // 47500 is the starting port if the text box does not parse. After discovery the
                // box is updated to the port actually found.
                int port = 47500;
                // Dispatcher.Invoke runs synchronously, so port holds the parsed box value before
                // Discover is called.
                portTextBox.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        port = Convert.ToInt32(portTextBox.Text);
                    }
                    catch
                    {
                    }
                }));
                // The host counts as locked when it is already connected or the host box is
                // disabled in edit mode. This is passed to Discover.
                bool hostLocked = false;
                if (connectedHost != string.Empty && connectedHost == _hostToConnect)
                {
                    hostLocked = true;
                }
                hostTextBox.Dispatcher.Invoke(new Action(() =>
                {
                    if (!hostTextBox.IsEnabled)
                    {
                        hostLocked = true;
                    }
                }));
                // Discover gets the host, a new callback context, the starting port and the lock
                // flag, and returns the connected client or null.
                server = _connector.Discover(_hostToConnect, new InstanceContext(this), port, hostLocked);
                // Reset to 0 so a box that does not parse also differs from the port found. For
                // example, with 47500 in the box and the service found on 47502, the box is
                // rewritten to 47502.
                port = 0;
                try
                {
                    portTextBox.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            port = Convert.ToInt32(portTextBox.Text);
                        }
                        catch
                        {
                            port = 0;
                        }
                    }));
                    if (server != null && port != Convert.ToInt32(_connector.Port))
                    {
                        portTextBox.Dispatcher.Invoke(new Action(() => { portTextBox.Text = _connector.Port; }));
                    }
                }
                catch
                {
                }
                // No connection: hide the loading overlay and return with an empty list.
                if (!_connector.Connected || server == null)
                {
                    loadingBorder.Dispatcher.Invoke(new Action(() =>
                    {
                        noVMsLabel.Visibility = Visibility.Hidden;
                        loadingBorder.Visibility = Visibility.Hidden;
                    }));
                    loadingProgressBar.Dispatcher.Invoke(new Action(() => { loadingProgressBar.IsIndeterminate = false; }));
                    return;
                }
                // The host and port that worked are saved for the reconnects during this load and
                // for the later backup run.
                ServiceHostName = _hostToConnect;
                ServicePort = Convert.ToInt32(_connector.Port);
                // Remembering the host makes the next load of the same host count as locked.
                connectedHost = ServiceHostName;
            }
            if (updateUI)
            {
                loadingLabel.Dispatcher.Invoke(new Action(() =>
                {
                    loadingLabel.Content = Translator.GetTrad(StringLookup.GetString(-588376739)) + StringLookup.GetString(-588376526);
                }));
            }
            // A fresh hypervisor object for each load.
            _machine = new HyperVClass();

            //Local backup
            if (!_remoteMode)
            {
                try
                {
                    Logger.message(StringLookup.GetString(-588354731), ServiceEvent.undef, string.Empty);
                    List<VirtualMachine> availableVM_List = _machine.ListVMs();
                    if (!_remoteMode)
                    {
                        foreach (VirtualMachine vm in availableVM_List)
                        {
                            _machine.LoadHDsFromFile(vm);
                            vm.LoadObservableHdList();
                            if (updateUI)
                            {
                                // In window mode items are added through the tree's dispatcher,
                                // since the collection is shown in the tree and its change events
                                // have to run on the UI thread. A console load adds on the current
                                // thread.
                                vmTreeView.Dispatcher.Invoke(new Action(() => { loadedVMs.Add(vm); }));
                            }
                            else
                            {
                                loadedVMs.Add(vm);
                            }
                        }
                    }

                    Logger.message(StringLookup.GetString(-588354815), ServiceEvent.undef, string.Empty);

                    if (updateUI)
                    {
                        // An empty list shows the no-VMs label, and Start is still enabled.
                        if (availableVM_List.Count == 0)
                        {
                            noVMsLabel.Dispatcher.Invoke(new Action(() => { noVMsLabel.Visibility = Visibility.Visible; }));
                        }
                        startBackupButton.Dispatcher.Invoke(new Action(() => { startBackupButton.IsEnabled = true; }));
                    }
                }
                catch (Exception ex)
                {
                    Logger.error(StringLookup.GetString(-588354589) + ex.Message, ServiceEvent.undef, string.Empty);
                }
            }
            else //Use the remote backup service
            {
                try
                {
                    int nTentativi = 3;
                    bool subscribeOk = false;
                    SerializableVirtualMachine[] svmList = null;

                    // Three attempts to get an ID, subscribe and list VMs. Between attempts the
                    // channel is closed, the thread waits 1 second and reconnects. The last
                    // failure is rethrown to the outer handler, which shows a message box.
                    while (!subscribeOk && nTentativi > 0)
                    {
                        try
                        {
                            //get an unique identifier from the service
                            string sToken = server.GetUID(StringLookup.GetString(-588356618));
                            server.Subscribe(sToken);
                            //gets information about the available virtual machines on the selected hypervisor
                            svmList = server.ListVMs(sToken);

                            // This locks on the current string object, which is then replaced, so
                            // later callers lock on a different object.
                            lock (_currentGUID)
                            {
                                _currentGUID = sToken;
                            }
                            subscribeOk = true;
                        }
                        catch
                        {
                            nTentativi--;
                            if (nTentativi == 0)
                            {
                                throw;
                            }

                            Logger.alert(StringLookup.GetString(-588354619) + nTentativi.ToString(), ServiceEvent.undef, string.Empty);
                            try
                            {
                                server.Close();
                            }
                            catch
                            {
                            }

                            Thread.Sleep(1000);
                            // Reconnects with the host and port saved after discovery, or those
                            // the console constructor used.
                            server = _connector.Connect(ServiceHostName, ServicePort.ToString(), new InstanceContext(this), 1);
                        }
                    }

                    if (_remoteMode)
                    {
                        // Service objects are copied field by field into local VirtualMachine and
                        // VirtualHD instances that the tree binds to.
                        foreach (SerializableVirtualMachine svm in svmList)
                        {
                            List<VirtualHD> vhdsList = new List<VirtualHD>();
                            ObservableCollection<VirtualHD> observableVhdsList = new ObservableCollection<VirtualHD>();
                            // Disks from hdList and observableHdList become separate new objects,
                            // so a flag set on one list does not reach the other. That is why the
                            // selection code marks both lists.
                            foreach (VirtualHD vHD in svm.hdList)
                            {
                                VirtualHD vhd = new VirtualHD();
                                vhd.controllerNumber = vHD.controllerNumber;
                                vhd.driveNumber = vHD.driveNumber;
                                vhd.driveType = vHD.driveType;
                                vhd.enabledForBackup = vHD.enabledForBackup;
                                vhd.istanceID = vHD.istanceID;
                                vhd.parent = vHD.parent;
                                vhd.path = vHD.path;
                                vhd.type = vHD.type;
                                vhdsList.Add(vhd);
                            }

                            foreach (VirtualHD vHD in svm.observableHdList)
                            {
                                VirtualHD vhd = new VirtualHD();
                                vhd.controllerNumber = vHD.controllerNumber;
                                vhd.driveNumber = vHD.driveNumber;
                                vhd.driveType = vHD.driveType;
                                vhd.enabledForBackup = vHD.enabledForBackup;
                                vhd.istanceID = vHD.istanceID;
                                vhd.parent = vHD.parent;
                                vhd.path = vHD.path;
                                vhd.type = vHD.type;
                                observableVhdsList.Add(vhd);
                            }
                            VirtualMachine vm = new VirtualMachine();
                            vm.backupEnabled = svm.backupEnabled;
                            vm.Description = svm.Description;
                            vm.generation = svm.generation;
                            vm.GUID = svm.GUID;
                            vm.hdList = vhdsList;
                            vm.Name = svm.Name;
                            vm.observableHdList = observableVhdsList;
                            vm.PowerState = svm.PowerState;
                            vm.settingsPath = svm.settingsPath;
                            vm.snapshotPath = svm.snapshotPath;
                            vm.usedWMI = svm.usedWMI;
                            vm.XmlPath = svm.XmlPath;
                            if (updateUI)
                            {
                                vmTreeView.Dispatcher.Invoke(new Action(() => { loadedVMs.Add(vm); }));
                            }
                            else
                            {
                                loadedVMs.Add(vm);
                            }

                            // Start is enabled inside the VM loop, so a remote host with no VMs
                            // leaves it disabled, unlike the local branch.
                            if (updateUI)
                            {
                                startBackupButton.Dispatcher.Invoke(new Action(() => { startBackupButton.IsEnabled = true; }));
                            }
                        }
                    }
                    // svmList is only null if every attempt failed, and then this line is never
                    // reached.
                    if (svmList.Length == 0)
                    {
                        noVMsLabel.Dispatcher.Invoke(new Action(() => { noVMsLabel.Visibility = Visibility.Visible; }));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure left after the three attempts, or during copying, is logged and
                    // shown in a message box. The load then goes on to hide the overlay.
                    Logger.error(Translator.GetTrad(StringLookup.GetString(-588354634)) + StringLookup.GetString(-588381845) + ex.Message, ServiceEvent.undef, string.Empty);
                    MessageBox.Show(StringLookup.GetString(-588354955) + ex.Message);
                }
            }

            if (updateUI)
            {
                loadingBorder.Dispatcher.Invoke(new Action(() => { loadingBorder.Visibility = Visibility.Hidden; }));
            }
            if (updateUI)
            {
                loadingProgressBar.Dispatcher.Invoke(new Action(() => { loadingProgressBar.IsIndeterminate = false; }));
            }

            //when editing a backup set, select the VMs saved in it
            if (operation == BackupOperation.editSet)
            {
                foreach (VirtualMachine vm in loadedVMs)
                {
                    vm.backupEnabled = false;
                    foreach (VirtualHD hd in vm.hdList)
                    {
                        hd.enabledForBackup = false;
                    }
                }

                foreach (string str2Selected in new IniFile(backupSetPath).IniReadLongValue(StringLookup.GetString(-588356672) + ServiceHostName, StringLookup.GetString(-588356679)).Split('|'))
                {
                    string[] subSet = str2Selected.Split('.');
                    foreach (VirtualMachine vm in loadedVMs)
                    {
                        if (vm.GUID == subSet[0])
                        {
                            vm.backupEnabled = true;
                            if (subSet.Length <= 1)
                            {
                                break;
                            }
                            foreach (VirtualHD hd in vm.hdList)
                            {
                                if (subSet.Contains(cleanString(hd.type.ToString() + StringLookup.GetString(-588471962) + hd.controllerNumber.ToString() + StringLookup.GetString(-588471962) + hd.driveNumber.ToString())))
                                {
                                    hd.enabledForBackup = true;
                                }
                            }

                            foreach (VirtualHD observableVHD in vm.observableHdList)
                            {
                                if (subSet.Contains(cleanString(observableVHD.type.ToString() + StringLookup.GetString(-588471962) + observableVHD.controllerNumber.ToString() + StringLookup.GetString(-588471962) + observableVHD.driveNumber.ToString())))
                                {
                                    observableVHD.enabledForBackup = true;
                                }
                            }
                            break;
                        }
                    }
                }
                // These calls go through the dispatcher because the edit-mode load runs on the
                // loader thread.
                runBackupButton.Dispatcher.Invoke(new Action(() => { UpdateRunBackupButton(); }));
                // backupEnabled and enabledForBackup were set directly on the objects, so the tree
                // is refreshed to redraw its check boxes.
                vmTreeView.Dispatcher.Invoke(new Action(() => { vmTreeView.Items.Refresh(); }));
            }
        }

        private void OnConnectorStatus(object sender, ServiceConnector.ServiceEventArgs e)
        {
            // Connector status texts go to the loading label through its dispatcher, because they
            // can be raised on the loader thread.
            loadingLabel.Dispatcher.Invoke(new Action(() => { loadingLabel.Content = e.GetMessage(); }));
        }

        /// <summary>
        /// Runs one backup. Without remote mode it uses shadow copies through backupVSS. In remote
        /// mode it either starts a backup on the service side or streams the files here. updateUI
        /// is false in console mode, and then no control is touched except through the dispatcher.
        /// </summary>
        private void RunBackup(bool updateUI)
        {
            // Copy is the default. Only a window run with the incremental radio checked switches
            // to Incremental.
            VssBackupType vssType = VssBackupType.Copy;
            if (!_remoteMode)
            {
                // Set before the backup starts, so a pause or abort file that arrives meanwhile
                // acts on the backupVSS flags.
                currentBackupType = BackupType.local;
                Logger.message(StringLookup.GetString(-588354982), ServiceEvent.undef, string.Empty);
                try
                {
                    if (updateUI)
                    {
                        // The radio button is read through its dispatcher because this runs on the
                        // backup thread. Console mode always uses Copy.
                        incrementalRadio.Dispatcher.Invoke(new Action(() =>
                        {
                            if (incrementalRadio.IsChecked == true)
                            {
                                Logger.alert(StringLookup.GetString(-588356476), ServiceEvent.undef, string.Empty);
                                vssType = VssBackupType.Incremental;
                            }
                        }));
                    }
                    List<VirtualMachine> vmsToBackup = new List<VirtualMachine>();
                    foreach (VirtualMachine vm in loadedVMs)
                    {
                        if (vm.backupEnabled)
                        {
                            // A checked VM with no drive of type HardDisk is reported and left
                            // out.
                            bool noDisks = true;
                            // hdList decides only whether the VM has a hard disk at all. The
                            // disks' enabled flags are not read here.
                            foreach (VirtualHD hd in vm.hdList)
                            {
                                if (hd.driveType == VirtualHD.DriveType.HardDisk)
                                {
                                    noDisks = false;
                                    break;
                                }
                            }
                            if (!noDisks)
                            {
                                vmsToBackup.Add(vm);
                            }
                            else
                            {
                                Console.WriteLine(StringLookup.GetString(-588381974) + vm.Name + StringLookup.GetString(-588381845) + Translator.GetTrad(StringLookup.GetString(-588355015)));
                            }
                        }
                    }
                    // A fresh ID per run ties Logger status events and backupVSS to this run.
                    // Logger_StatusEvent filters on it.
                    _currentGUID = Logger.getUniqueID(StringLookup.GetString(-588355048));
                    backupVSS.UID = _currentGUID;
                    // The handler is removed before it is added again, so each event reaches
                    // HandleStatus once.
                    Logger.StatusEvent -= new EventHandler<Logger.StatusEventArgs>(Logger_StatusEvent);
                    Logger.StatusEvent += new EventHandler<Logger.StatusEventArgs>(Logger_StatusEvent);
                    // Counters and the current name are reset for each local run, so the console
                    // totals cover only this run.
                    _filesCopied = 0;
                    _bytesCopied = 0L;
                    _currentFileName = string.Empty;
                    // -1 means no retention value was read. backupVSS keeps whatever backupToSave
                    // it already had.
                    if (_maximumBackupsToSaveForEachVM != -1)
                    {
                        backupVSS.backupToSave = _maximumBackupsToSaveForEachVM;
                    }
                    // With no VM left, the shadow-copy call is skipped, but the ID release, the
                    // folder list and the totals still run.
                    if (vmsToBackup.Count > 0)
                    {
                        backupVSS.backupHyperV(vmsToBackup, choosenBackupPath, vssType, new BackupGlobalSettings(GUI.commandLine, BackupLocation.local, BackupLocation.local));
                    }
                    // The run ID is released once the backup returns. The catch below releases it
                    // on failure as well.
                    Logger.killUniqueID(_currentGUID);
                    // A folder is printed as succeeded only if no file in it failed. A failed
                    // folder two levels deep also removes its parent. Only folders one separator
                    // deep are printed.
                    if (_listBackupFolders)
                    {
                        List<string> succeededFolders = new List<string>();
                        List<string> failedFolders = new List<string>();
                        string folder = string.Empty;
                        foreach (KeyValuePair<string, bool> backupFile in backupVSS.localBackupFileList)
                        {
                            folder = Path.GetDirectoryName(backupFile.Key);
                            if (backupFile.Value)
                            {
                                if (!succeededFolders.Contains(folder))
                                {
                                    succeededFolders.Add(folder);
                                }
                            }
                            else if (!failedFolders.Contains(folder))
                            {
                                failedFolders.Add(folder);
                            }
                        }
                        foreach (string failedFolder in failedFolders)
                        {
                            if (succeededFolders.Contains(failedFolder))
                            {
                                succeededFolders.Remove(failedFolder);
                            }
                            // For example, a failed file in folder "VM1\T1\Sub" gives a folder
                            // with two separators. Its parent "VM1\T1" is then also removed from
                            // the succeeded list and is not printed.
                            if (StringHelper.CountOccurence(failedFolder, '\\') == 2)
                            {
                                try
                                {
                                    succeededFolders.Remove(failedFolder.Substring(0, failedFolder.LastIndexOf('\\')));
                                }
                                catch
                                {
                                }
                            }
                        }
                        foreach (string succeededFolder in succeededFolders)
                        {
                            if (StringHelper.CountOccurence(succeededFolder, '\\') == 1)
                            {
                                // The fixed subfolder text is removed from choosenBackupPath
                                // before combining, so each printed path starts at the destination
                                // root.
                                Console.WriteLine(StringLookup.GetString(-588354841) + Path.Combine(choosenBackupPath.Replace(StringLookup.GetString(-588353558), string.Empty), succeededFolder));
                            }
                        }
                    }
                    // The totals come from the counters HandleStatus keeps in console mode. In
                    // window mode they stay at the zero set above.
                    Console.WriteLine(StringLookup.GetString(-588354824) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString());
                }
                catch (Exception ex)
                {
                    // On failure, window mode turns the Start button back on and console mode
                    // prints the message. The method then returns without reaching the final
                    // button update.
                    if (updateUI)
                    {
                        startBackupButton.Dispatcher.Invoke(new Action(() => { startBackupButton.IsEnabled = true; }));
                    }
                    if (!updateUI)
                    {
                        Console.WriteLine(StringLookup.GetString(-588381974) + ex.Message);
                    }
                    // After an abort the exception is expected, so it is not logged as an error.
                    if (!backupVSS.aborted)
                    {
                        Logger.error(StringLookup.GetString(-588354861) + ex.Message, ServiceEvent.undef, string.Empty);
                    }
                    Logger.killUniqueID(_currentGUID);
                    return;
                }
            }
            else
            {
                // A new collector for each remote run, so errors of an earlier run are not printed
                // again.
                exceptions_logger = new StringBuilder();
                string token = string.Empty;
                // The token comes from a challenge made by the service combined with a local
                // secret. Two reserved replies mean refusal; they are checked only after the
                // heartbeat has started.
                _serviceChallenge = server.GenerateString();
                string tokenSecret = Encoding.Default.GetString(TokenSource.GetTokenBytes());
                // The challenge and the local secret go into the token request, and the reply is
                // decoded into the token that the later backup calls carry.
                token = Token.DecodeToken(server.GetToken(Token.CallServiceForToken(tokenSecret, _serviceChallenge)));

                // Heartbeat every 60 seconds with the current GUID while Pinging is set and the
                // channel is neither closed nor faulted. A failed beat reconnects and subscribes
                // again. The thread is a background thread so it never keeps the process alive.
                heartbeatThread = new Thread(new ThreadStart(() =>
                {
                    bool keepPinging;
                    lock (Ping_lock)
                    {
                        keepPinging = Pinging;
                    }
                    // Pinging is read under Ping_lock only once per cycle. After it is cleared,
                    // the thread may still sleep up to 60 seconds before it exits.
                    while (keepPinging && (server.State != CommunicationState.Closed && server.State != CommunicationState.Faulted))
                    {
                        try
                        {
                            server.SendBeat(_currentGUID);
                        }
                        catch
                        {
                            try
                            {
                                server.Close();
                            }
                            catch
                            {
                            }
                            // A reconnect from the heartbeat replaces the static server that the
                            // receive loop and the command handlers also use. It then subscribes
                            // again with the same ID.
                            server = _connector.Connect(ServiceHostName, ServicePort.ToString(), new InstanceContext(this), 20);
                            server.Subscribe(_currentGUID);
                        }
                        Thread.Sleep(60000);
                        lock (Ping_lock)
                        {
                            keepPinging = Pinging;
                        }
                    }
                }));
                // Set before the thread starts, so a false left by an earlier run does not end the
                // new heartbeat at once.
                lock (Ping_lock)
                {
                    Pinging = true;
                }
                heartbeatThread.SetApartmentState(ApartmentState.STA);
                heartbeatThread.IsBackground = true;
                heartbeatThread.Start();

                if (token == StringLookup.GetString(-588354899) || token == StringLookup.GetString(-588336718))
                {
                    Logger.message(StringLookup.GetString(-588354887) + token, ServiceEvent.undef, string.Empty);
                    lock (Ping_lock)
                    {
                        Pinging = false;
                    }
                    if (updateUI)
                    {
                        Logger.error(Translator.GetTrad(StringLookup.GetString(-588354923)), ServiceEvent.undef, string.Empty);
                        startBackupButton.Dispatcher.Invoke(new Action(() => { startBackupButton.IsEnabled = true; }));
                        return;
                    }
                    // In console mode the refusal becomes an exception. It leaves RunBackup and
                    // reaches the constructor's catch, which prints it.
                    throw new Exception(Translator.GetTrad(StringLookup.GetString(-588354923)));
                }

                // The array is sized for every checked VM, but VMs with no hard disk are skipped.
                // Trailing slots can stay null, and vmCount holds how many were filled.
                int vmCount = 0;
                foreach (VirtualMachine vm in loadedVMs)
                {
                    if (vm.backupEnabled)
                    {
                        vmCount++;
                    }
                }
                VirtualMachine[] vmsToBackup = new VirtualMachine[vmCount];
                vmCount = 0;
                foreach (VirtualMachine vm in loadedVMs)
                {
                    if (vm.backupEnabled)
                    {
                        bool noDisks = true;
                        foreach (VirtualHD hd in vm.hdList)
                        {
                            if (hd.driveType == VirtualHD.DriveType.HardDisk)
                            {
                                noDisks = false;
                                break;
                            }
                        }
                        if (noDisks)
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + vm.Name + StringLookup.GetString(-588381845) + Translator.GetTrad(StringLookup.GetString(-588355015)));
                        }
                        else
                        {
                            // Each disk list takes two passes: one counts the enabled disks to
                            // size the array, and the next copies them in.
                            int hdCount = 0;
                            foreach (VirtualHD hd in vm.hdList)
                            {
                                if (hd.enabledForBackup)
                                {
                                    hdCount++;
                                }
                            }
                            // Only selected disks are copied, and they go into fresh objects, so
                            // the list sent to the service holds none of the bound UI objects.
                            VirtualHD[] selectedHDs = new VirtualHD[hdCount];
                            hdCount = 0;
                            foreach (VirtualHD hd in vm.hdList)
                            {
                                if (hd.enabledForBackup)
                                {
                                    VirtualHD vhd = new VirtualHD();
                                    vhd.controllerNumber = hd.controllerNumber;
                                    vhd.driveNumber = hd.driveNumber;
                                    vhd.driveType = hd.driveType;
                                    vhd.enabledForBackup = true;
                                    vhd.istanceID = hd.istanceID;
                                    vhd.parent = hd.parent;
                                    vhd.path = hd.path;
                                    vhd.type = hd.type;
                                    selectedHDs[hdCount] = vhd;
                                    hdCount++;
                                }
                            }
                            hdCount = 0;
                            foreach (VirtualHD hd in vm.observableHdList)
                            {
                                if (hd.enabledForBackup)
                                {
                                    hdCount++;
                                }
                            }
                            VirtualHD[] selectedObservableHDs = new VirtualHD[hdCount];
                            hdCount = 0;
                            foreach (VirtualHD hd in vm.observableHdList)
                            {
                                if (hd.enabledForBackup)
                                {
                                    VirtualHD vhd = new VirtualHD();
                                    vhd.controllerNumber = hd.controllerNumber;
                                    vhd.driveNumber = hd.driveNumber;
                                    vhd.driveType = hd.driveType;
                                    vhd.enabledForBackup = true;
                                    vhd.istanceID = hd.istanceID;
                                    vhd.parent = hd.parent;
                                    vhd.path = hd.path;
                                    vhd.type = hd.type;
                                    selectedObservableHDs[hdCount] = vhd;
                                    hdCount++;
                                }
                            }
                            VirtualMachine vmCopy = new VirtualMachine();
                            // The copy is always marked for backup, whatever flags the original VM
                            // had.
                            vmCopy.backupEnabled = true;
                            vmCopy.Description = vm.Description;
                            vmCopy.generation = vm.generation;
                            vmCopy.GUID = vm.GUID;
                            vmCopy.Name = vm.Name;
                            vmCopy.PowerState = vm.PowerState;
                            vmCopy.settingsPath = vm.settingsPath;
                            vmCopy.snapshotPath = vm.snapshotPath;
                            vmCopy.usedWMI = vm.usedWMI;
                            vmCopy.XmlPath = vm.XmlPath;
                            vmCopy.hdList = selectedHDs.ToList();
                            vmCopy.observableHdList = new ObservableCollection<VirtualHD>(selectedObservableHDs.ToList());
                            vmsToBackup[vmCount] = vmCopy;
                            vmCount++;
                        }
                    }
                }
                // Nothing to send: the channel is closed and the run ends with a console note.
                if (vmCount == 0)
                {
                    Console.WriteLine(StringLookup.GetString(-588355212));
                    try
                    {
                        server.Close();
                    }
                    catch
                    {
                    }
                    return;
                }

                try
                {
                    // The service returns a backup ID for the VM list it was given. The copies are
                    // sent, not the objects the tree shows.
                    backupGuid = server.SetBackup(vmsToBackup, _currentGUID);
                }
                catch (Exception ex)
                {
                    Logger.error(StringLookup.GetString(-588355246) + ex.Message, ServiceEvent.undef, string.Empty);
                    Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588354923)) + StringLookup.GetString(-588381845) + ex.Message);
                    try
                    {
                        server.Close();
                    }
                    catch
                    {
                    }
                    return;
                }

                // The service is asked to check the destination only for paths with the share
                // prefix. Any other path stays NotReachable, so the files are streamed to this
                // machine.
                ServiceRemotePathReachability reachability = ServiceRemotePathReachability.NotReachable;
                if (_destinationRootDir != null && _destinationRootDir.StartsWith(StringLookup.GetString(-588460326)))
                {
                    // The stored password is encrypted with the M key before it is sent. An empty
                    // password is sent as an empty string.
                    reachability = server.CheckNetworkPathWithCreds(_currentGUID, _destinationRootDir, _loadedUser,
                        _loadedPassword != null && _loadedPassword != string.Empty ? TntCryptoUtils.AES128_Encrypt(_loadedPassword, KeyCollector.RequestKey(KeyCollector.KeyType.M)) : string.Empty);
                }
                //the service can reach the destination: it performs the backup by itself
                if (reachability == ServiceRemotePathReachability.Reachable)
                {
                    currentBackupType = BackupType.remoteLocal;
                    // The service writes the backup itself with this run's token, ID and retention
                    // count. This process only waits.
                    server.StartLocalBackup(token, _currentGUID, _maximumBackupsToSaveForEachVM);
                    _serviceBackupRunning = true;
                    try
                    {
                        // The wait ends when the flag is cleared by an event or by abort, or when
                        // a ping throws.
                        while (_serviceBackupRunning)
                        {
                            server.Ping();
                            Thread.Sleep(2000);
                        }
                    }
                    catch
                    {
                        _serviceBackupRunning = false;
                    }
                    return;
                }

                currentBackupType = BackupType.remote;
                lock (_lastBackupGuid)
                {
                    _lastBackupGuid = backupGuid;
                }
                string currfile = string.Empty;
                long fileSize = 0L;
                string fileStatus = string.Empty;
                string vmGuid = string.Empty;
                string relativePath = string.Empty;
                Stream remoteStream = null;
                string destinationDir = string.Empty;
                string fileId = string.Empty;
                bool checkFileList = true;
                // One parser serves the whole download. Its VM member remembers the folder of the
                // previous file, and that decides when a new VM start is logged.
                PathParser pathParser = new PathParser();
                // The connection is reopened with the larger value (20) for the file-list and
                // cleanup phase, then reopened again with 1 before streaming. Each reopen
                // subscribes with the same GUID so callbacks keep reaching this window.
                try
                {
                    server.Close();
                }
                catch
                {
                }
                server = _connector.Connect(ServiceHostName, ServicePort.ToString(), new InstanceContext(this), 20);
                server.Subscribe(_currentGUID);
                // The list names every file the service will send. Each entry's success flag is
                // set as its file arrives and is checked after the loop.
                SingleVMFileInfo[] fileInfos = server.GetFileList(token, backupGuid);
                if (fileInfos == null || fileInfos.Length == 0)
                {
                    try
                    {
                        server.Close();
                    }
                    catch
                    {
                    }
                    Console.WriteLine(StringLookup.GetString(-588355212));
                    return;
                }
                // Each VM folder is cleaned before any file is received. This runs for every
                // entry, so a VM with several files is cleaned once per file.
                foreach (SingleVMFileInfo fileInfo in fileInfos)
                {
                    BackupCleaner.CleanBackupFolder(Path.Combine(choosenBackupPath, fileInfo.VMName));
                }
                try
                {
                    server.Close();
                }
                catch
                {
                }
                if (ins == null)
                {
                    ins = new InstanceContext(this);
                }
                server = _connector.Connect(ServiceHostName, ServicePort.ToString(), ins, 1);
                server.Subscribe(_currentGUID);
                // File contents come through a separate streaming client on the same host and
                // port.
                ServiceFileStreamClient streamClient = _connector.CreateFileStreamClient(ServiceHostName, ServicePort);
                // A path beginning with the VM name has its first separator replaced and is passed
                // through ParsePath. This makes the names comparable with the destination paths
                // built during the download.
                List<SingleVMFileInfo> files = fileInfos.OfType<SingleVMFileInfo>().ToList();
                foreach (SingleVMFileInfo fileInfo in files)
                {
                    if (fileInfo.filePathAndName.StartsWith(fileInfo.VMName))
                    {
                        fileInfo.filePathAndName = pathParser.ParsePath(fileInfo.filePathAndName.Replace(fileInfo.VMName + StringLookup.GetString(-588460500), fileInfo.VMName + StringLookup.GetString(-588355267)));
                    }
                }
                try
                {
                    // The first file is fetched before the loop. Each pass of the loop fetches the
                    // next one at its end.
                    streamClient.GetNextFile(backupGuid, token, out currfile, out fileSize, out relativePath, out fileStatus, out vmGuid, out fileId, out remoteStream);
                }
                catch (Exception ex)
                {
                    Logger.error(StringLookup.GetString(-588355312) + ex.Message, ServiceEvent.undef, string.Empty);
                    Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588355076)));
                    try
                    {
                        server.Close();
                    }
                    catch
                    {
                    }
                    lock (Ping_lock)
                    {
                        Pinging = false;
                    }
                    return;
                }

                // currVM starts as the entry for the first file's VM. It stays null if no entry
                // has that GUID, and the later writes to currVM.success need it to be set.
                SingleVMFileInfo currVM = null;
                string matchPath = string.Empty;
                foreach (SingleVMFileInfo fileInfo in files)
                {
                    if (fileInfo.VMGUID == vmGuid)
                    {
                        currVM = fileInfo;
                        currVM.success = true;
                        break;
                    }
                }
                bool someErrorsOccurred = false;
                Dictionary<string, string> infoFileVMs = new Dictionary<string, string>();
                // Reset so a pause requested during an earlier run does not block this one.
                pauseRemoteBackup = false;
                // A new semaphore with count 0 is made for each remote run, so a release left over
                // from an earlier run cannot skip a pause.
                remoteStandardBackupPauseSemaphore = new Semaphore(0, 1);
                // If the service returns no first stream, no file is written, and every entry in
                // files keeps whatever success value the list came with for the checks after the
                // loop.
                if (remoteStream != null)
                {
                    // Loop until the service reports one of the two end statuses. GetNextFile at
                    // the bottom of the loop refreshes every out value, so each pass handles
                    // exactly one file.
                    while (fileStatus != StringLookup.GetString(-588351671) && fileStatus != StringLookup.GetString(-588336718))
                    {
                        if (backupVSS.aborted)
                        {
                            break;
                        }
                        // A placeholder, so the finally block always has a stream to close. It is
                        // replaced by the file stream once the path is accepted.
                        Stream localStream = new MemoryStream();
                        ProgressStream progressStream = new ProgressStream(remoteStream);
                        // The size the service announced is the 100 percent mark for
                        // OnStreamProgressChanged.
                        _currentFileSize = fileSize;
                        progressStream.setMsToWait(5000L);
                        progressStream.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(OnStreamProgressChanged);
                        // Files with this extension go to a fixed folder under the backup path
                        // with no relative part. All other files carry their VM folder as the
                        // first segment of relativePath, and that segment is stripped before the
                        // path is built.
                        if (currfile.ToUpperInvariant().EndsWith(StringLookup.GetString(-588355196)))
                        {
                            destinationDir = pathParser.ParsePath(choosenBackupPath + StringLookup.GetString(-588355181));
                            relativePath = string.Empty;
                        }
                        else
                        {
                            if (currfile.ToUpperInvariant().EndsWith(StringLookup.GetString(-588355467)))
                            {
                                // The info file is recorded under its upper-cased name without the
                                // extension. Add throws on a duplicate name, and that would end
                                // the run through the outer call.
                                infoFileVMs.Add(currfile.ToUpperInvariant().Replace(StringLookup.GetString(-588355467), string.Empty), relativePath.Substring(0, relativePath.IndexOf('\\')));
                            }
                            // relativePath must contain a backslash. Otherwise IndexOf returns -1
                            // and Substring throws outside any handler in this loop.
                            string vmFolder = relativePath.Substring(0, relativePath.IndexOf('\\'));
                            // The VM start and destination events are logged only when the VM
                            // folder changes. Consecutive files of the same VM share one "started"
                            // notice.
                            if (pathParser.VM != null && pathParser.VM == vmFolder)
                            {
                                pathParser.VM = vmFolder;
                                destinationDir = pathParser.ParsePath(choosenBackupPath + StringLookup.GetString(-588353558));
                            }
                            else
                            {
                                Logger.message(vmFolder, ServiceEvent.vmStarted, _currentGUID);
                                pathParser.VM = vmFolder;
                                destinationDir = pathParser.ParsePath(choosenBackupPath + StringLookup.GetString(-588353558));
                                Logger.message(destinationDir, ServiceEvent.vmDestination, _currentGUID);
                            }
                            // The VM folder is cut off the front. For relativePath "VM1\Disks\",
                            // vmFolder is "VM1" and the text kept is "Disks\".
                            relativePath = relativePath.Substring(relativePath.IndexOf('\\') + 1);
                        }

                        try
                        {
                            // Both the folder and the full file path must stay under
                            // choosenBackupPath. Relative parts such as ".." in relativePath or
                            // currfile would otherwise let a file be written outside it. A failure
                            // here goes through the catch below: the VM is marked failed and the
                            // whole receive loop stops.
                            if (!IsInsideFolder(choosenBackupPath, destinationDir + relativePath) || !IsInsideFolder(choosenBackupPath, destinationDir + relativePath + currfile))
                            {
                                throw new UnauthorizedAccessException();
                            }
                            if (!Directory.Exists(destinationDir + relativePath))
                            {
                                Directory.CreateDirectory(destinationDir + relativePath);
                            }
                            // FileMode.Create truncates a file that already exists at that path.
                            localStream = new FileStream(destinationDir + relativePath + currfile, FileMode.Create, FileAccess.Write);
                        }
                        catch (Exception ex)
                        {
                            Logger.error(StringLookup.GetString(-588355520) + ex.Message, ServiceEvent.undef, string.Empty);
                            someErrorsOccurred = true;
                            currVM.success = false;
                            exceptions_logger.AppendLine(ex.Message);
                            break;
                        }
                        // The name event comes before the started event, so the console start line
                        // already shows this file's name.
                        Logger.message(currfile, ServiceEvent.fileName, _currentGUID);
                        Logger.message(string.Empty, ServiceEvent.fileStarted, _currentGUID);
                        try
                        {
                            long bytesReceived = 0L;
                            // 65535-byte reads. bytesReceived counts what has already been taken
                            // from the stream so ResumeFile can continue from that offset after a
                            // dropped connection.
                            byte[] buffer = new byte[65535];
                            // The first buffer is read before the retry loop and outside its
                            // catch. A failure on this read goes straight to the outer catch
                            // further down.
                            int bytesRead = progressStream.Read(buffer, 0, buffer.Length);
                            bytesReceived = bytesRead;
                            int retries = 3;
                            // Up to 3 attempts per break in the stream. Any successful read resets
                            // the counter to 3, so the limit is on failures in a row, not per
                            // file. An abort rethrows at once without retrying.
                            while (retries > 0)
                            {
                                try
                                {
                                    // -1 marks a buffer already written, so a retry reads before
                                    // it writes.
                                    if (bytesRead < 0)
                                    {
                                        bytesRead = progressStream.Read(buffer, 0, buffer.Length);
                                        bytesReceived += bytesRead;
                                    }
                                    while (bytesRead > 0)
                                    {
                                        localStream.Write(buffer, 0, bytesRead);
                                        bytesRead = -1;
                                        bytesRead = progressStream.Read(buffer, 0, buffer.Length);
                                        // At the end of the stream Read returns 0. That adds
                                        // nothing to bytesReceived and ends the inner loop.
                                        bytesReceived += bytesRead;
                                        retries = 3;
                                        // Pause blocks here on the semaphore until ResumeBackup or
                                        // AbortBackup releases it. The semaphore has a maximum
                                        // count of 1, so a second release throws; that throw is
                                        // swallowed where the release is made.
                                        if (pauseRemoteBackup)
                                        {
                                            remoteStandardBackupPauseSemaphore.WaitOne();
                                        }
                                        if (backupVSS.aborted)
                                        {
                                            // The catch just below sees the abort and rethrows
                                            // this exception. The outer handler then closes the
                                            // streams and continues, and the loop's top check
                                            // exits.
                                            throw new Exception(StringLookup.GetString(-588379489));
                                        }
                                    }
                                    // Setting retries to 0 leaves the outer loop after a clean end
                                    // of stream.
                                    retries = 0;
                                }
                                catch (Exception)
                                {
                                    if (backupVSS.aborted)
                                    {
                                        throw;
                                    }
                                    // The counter goes down from 3. After the third failure in a
                                    // row the exception leaves the retry loop.
                                    retries--;
                                    if (retries < 1)
                                    {
                                        throw;
                                    }
                                    Logger.message(StringLookup.GetString(-588355543) + retries.ToString() + StringLookup.GetString(-588468323), ServiceEvent.undef, string.Empty);
                                    try
                                    {
                                        // A ping tests whether the control channel still works.
                                        // Only if the ping fails is the connection rebuilt and
                                        // subscribed again.
                                        server.Ping();
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            server = _connector.Connect(ServiceHostName, ServicePort.ToString(), ins, 1);
                                            server.Subscribe(_currentGUID);
                                            Logger.message(StringLookup.GetString(-588355334), ServiceEvent.undef, string.Empty);
                                        }
                                        catch
                                        {
                                            Thread.Sleep(2000);
                                        }
                                    }
                                    try
                                    {
                                        // The stream is reopened at bytesReceived. If ResumeFile
                                        // itself fails, the old stream is kept and the next
                                        // attempt reads from it again, using up another retry.
                                        streamClient.ResumeFile(backupGuid, token, fileId, bytesReceived, out remoteStream);
                                        progressStream = new ProgressStream(remoteStream);
                                        progressStream.setMsToWait(5000L);
                                        progressStream.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(OnStreamProgressChanged);
                                        Logger.message(StringLookup.GetString(-588355366), ServiceEvent.undef, string.Empty);
                                    }
                                    catch
                                    {
                                        Thread.Sleep(2000);
                                    }
                                }
                            }
                            try
                            {
                                // Marks the matching entry in files as received. Entries with this
                                // ending compare by bare file name; others compare by the path
                                // below choosenBackupPath. That path was rewritten earlier by
                                // ParsePath so it matches destinationDir built the same way.
                                foreach (SingleVMFileInfo fileInfo in files)
                                {
                                    if (currfile.EndsWith(StringLookup.GetString(-588355399)))
                                    {
                                        matchPath = currfile;
                                    }
                                    else
                                    {
                                        matchPath = destinationDir.Replace(choosenBackupPath, string.Empty) + relativePath + currfile;
                                    }
                                    if (fileInfo.filePathAndName == matchPath)
                                    {
                                        fileInfo.success = true;
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // If matching fails, per-file success is no longer trusted, and
                                // the final check over files is skipped.
                                checkFileList = false;
                                Logger.alert(StringLookup.GetString(-588355452) + ex.Message, ServiceEvent.undef, string.Empty);
                            }
                            // The size reported is the announced size, not the bytes received.
                            // Console mode adds it to the byte total.
                            Logger.message(_currentFileSize.ToString(), ServiceEvent.fileSize, _currentGUID);
                            Logger.message(currfile, ServiceEvent.fileCompleted, _currentGUID);
                        }
                        catch (Exception ex)
                        {
                            // On abort the streams are closed and the loop continues. The abort
                            // check at the top of the loop then exits it without fetching another
                            // file.
                            if (backupVSS.aborted)
                            {
                                try
                                {
                                    remoteStream.Close();
                                }
                                catch
                                {
                                }
                                try
                                {
                                    progressStream.Close();
                                }
                                catch
                                {
                                }
                                continue;
                            }
                            // The inner exception, when there is one, is appended to the logged
                            // text so its details are kept.
                            string details = ex.Message;
                            if (ex.InnerException != null)
                            {
                                details = details + StringLookup.GetString(-588357287) + ex.InnerException;
                            }
                            Logger.error(currfile + StringLookup.GetString(-588378194) + details, ServiceEvent.undef, string.Empty);
                            someErrorsOccurred = true;
                            currVM.success = false;
                            exceptions_logger.AppendLine(ex.Message);
                            // Any other receive error is rethrown after the VM is marked failed.
                            // It leaves RunBackup and skips closing the service and stopping the
                            // heartbeat.
                            throw;
                        }
                        finally
                        {
                            // The finally runs for every outcome, including the abort continue and
                            // the rethrow. Each close has its own try, so one failure cannot skip
                            // the other.
                            try
                            {
                                localStream.Close();
                            }
                            catch
                            {
                            }
                            try
                            {
                                remoteStream.Close();
                            }
                            catch
                            {
                            }
                        }

                        try
                        {
                            // This call refreshes currfile, the size, the paths, the status, the
                            // VM GUID, the file ID and the stream for the next pass.
                            streamClient.GetNextFile(backupGuid, token, out currfile, out fileSize, out relativePath, out fileStatus, out vmGuid, out fileId, out remoteStream);
                        }
                        catch (Exception ex)
                        {
                            Logger.error(StringLookup.GetString(-588355312) + ex.Message, ServiceEvent.undef, string.Empty);
                            Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588355076)));
                            someErrorsOccurred = true;
                            currVM.success = false;
                            exceptions_logger.AppendLine(ex.Message);
                            break;
                        }
                        // When the next file belongs to a different VM than currVM, the finished
                        // VM's result is logged and currVM moves to the new one. The first entry
                        // found for vmGuid is the one compared.
                        foreach (SingleVMFileInfo fileInfo in files)
                        {
                            if (!fileInfo.filePathAndName.EndsWith(StringLookup.GetString(-588355399)) && fileInfo.VMGUID == vmGuid)
                            {
                                // The next file still belongs to the current VM, so nothing is
                                // logged.
                                if (currVM.VMGUID == fileInfo.VMGUID)
                                {
                                    break;
                                }
                                Logger.message(currVM.VMName + (currVM.success ? StringLookup.GetString(-588351678) : StringLookup.GetString(-588351628)), ServiceEvent.vmCompleted, _currentGUID);
                                currVM = fileInfo;
                                currVM.success = true;
                                break;
                            }
                        }
                    }
                }
                // The control channel is closed after the loop, whether the loop ended normally,
                // by abort or by an error break.
                try
                {
                    server.Close();
                }
                catch
                {
                }
                // Stops the heartbeat, which exits after its current sleep.
                lock (Ping_lock)
                {
                    Pinging = false;
                }
                // After an abort the last VM's result is not logged.
                if (!backupVSS.aborted)
                {
                    Logger.message(currVM.VMName + (currVM.success ? StringLookup.GetString(-588351678) : StringLookup.GetString(-588351628)), ServiceEvent.vmCompleted, _currentGUID);
                }
                bool infoFilesMoved = false;
                try
                {
                    // The time stamp picks the shared folder that holds this run's info files.
                    infoFilesMoved = MoveBackupInfoFiles(choosenBackupPath, pathParser.GetCurrentTime(StringLookup.GetString(-588351655)));
                }
                catch (Exception ex)
                {
                    someErrorsOccurred = true;
                    Logger.error(StringLookup.GetString(-588351704) + ex.Message, ServiceEvent.undef, string.Empty);
                    exceptions_logger.AppendLine(ex.Message);
                }
                // A false result from the move also marks the run as failed.
                if (!infoFilesMoved)
                {
                    someErrorsOccurred = true;
                }
                // Skipped when matching failed during the download, since the flags may then be
                // incomplete.
                if (checkFileList)
                {
                    foreach (SingleVMFileInfo fileInfo in files)
                    {
                        if (!fileInfo.success)
                        {
                            someErrorsOccurred = true;
                            break;
                        }
                    }
                }
                // Old backups are pruned and folders are listed only when the service reported the
                // normal end status and nothing failed. A partial run never causes older good
                // copies to be deleted.
                if (fileStatus == StringLookup.GetString(-588351671) && !someErrorsOccurred)
                {
                    try
                    {
                        // backupToSave is set again before every call because backupVSS is a
                        // static object also used by local runs.
                        foreach (KeyValuePair<string, string> movedInfo in _movedBackupInfos)
                        {
                            backupVSS.backupToSave = _maximumBackupsToSaveForEachVM;
                            // Old backups are removed once per moved info file, given the backup
                            // path, the VM folder name and the info file's path.
                            backupVSS.DeleteOldBackups(choosenBackupPath, movedInfo.Value, movedInfo.Key);
                        }
                        if (_listBackupFolders)
                        {
                            List<string> succeededFolders = new List<string>();
                            List<string> failedFolders = new List<string>();
                            string folder = string.Empty;
                            foreach (SingleVMFileInfo fileInfo in files)
                            {
                                // Same folder rules as the local listing, built from the paths in
                                // files instead of backupVSS's list.
                                folder = Path.GetDirectoryName(fileInfo.filePathAndName);
                                if (fileInfo.success)
                                {
                                    if (!succeededFolders.Contains(folder))
                                    {
                                        succeededFolders.Add(folder);
                                    }
                                }
                                else if (!failedFolders.Contains(folder))
                                {
                                    failedFolders.Add(folder);
                                }
                            }
                            foreach (string failedFolder in failedFolders)
                            {
                                if (succeededFolders.Contains(failedFolder))
                                {
                                    succeededFolders.Remove(failedFolder);
                                }
                                if (StringHelper.CountOccurence(failedFolder, '\\') == 2)
                                {
                                    try
                                    {
                                        succeededFolders.Remove(failedFolder.Substring(0, failedFolder.LastIndexOf('\\')));
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            foreach (string succeededFolder in succeededFolders)
                            {
                                if (StringHelper.CountOccurence(succeededFolder, '\\') == 1)
                                {
                                    // No subfolder is stripped here because a remote run writes
                                    // directly into choosenBackupPath.
                                    Console.WriteLine(StringLookup.GetString(-588354841) + Path.Combine(choosenBackupPath, succeededFolder));
                                }
                            }
                        }
                        Console.WriteLine(StringLookup.GetString(-588354824) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString());
                    }
                    catch (Exception ex)
                    {
                        Logger.error(StringLookup.GetString(-588351735) + ex.Message, ServiceEvent.undef, string.Empty);
                        // The failure status is set so the status-file update below also runs in
                        // this case.
                        fileStatus = StringLookup.GetString(-588336718);
                        someErrorsOccurred = true;
                        exceptions_logger.AppendLine(ex.Message);
                    }
                }
                // On abort, error or failure status, the status file of the first VM folder with a
                // matching info file under this run's time stamp is rewritten with a text
                // replacement. Only one status file is updated (statusUpdated), and the search
                // stops at the first matching info file whose status file does not exist.
                if (fileStatus == StringLookup.GetString(-588336718) || someErrorsOccurred || backupVSS.aborted)
                {
                    if (files.Count > 0)
                    {
                        List<string> vmGuids = new List<string>();
                        foreach (SingleVMFileInfo fileInfo in files)
                        {
                            if (!vmGuids.Contains(fileInfo.VMGUID))
                            {
                                vmGuids.Add(fileInfo.VMGUID);
                            }
                        }
                        // The time stamp is computed again here, so it has to format to the same
                        // folder name that MoveBackupInfoFiles used. A run that crosses the
                        // time-format boundary would look in a different folder.
                        string backupTime = pathParser.GetCurrentTime(StringLookup.GetString(-588351655));
                        bool statusUpdated = false;
                        foreach (string vmDirectory in Directory.GetDirectories(choosenBackupPath))
                        {
                            if (statusUpdated)
                            {
                                break;
                            }
                            string[] infoFiles = null;
                            try
                            {
                                // Each VM folder's subfolder for this time stamp is searched. A
                                // missing subfolder throws, and that folder is skipped.
                                infoFiles = Directory.GetFiles(Path.Combine(vmDirectory, backupTime), StringLookup.GetString(-588351497));
                            }
                            catch
                            {
                            }
                            if (infoFiles != null)
                            {
                                foreach (string infoFile in infoFiles)
                                {
                                    string infoFileName = infoFile.Substring(infoFile.LastIndexOf('\\') + 1);
                                    // The last 4 characters of the file name are dropped before
                                    // the GUID comparison.
                                    if (vmGuids.Contains(infoFileName.Substring(0, infoFileName.Length - 4)))
                                    {
                                        string statusFile = infoFile.Substring(0, infoFile.LastIndexOf('\\')) + StringLookup.GetString(-588351549);
                                        if (!File.Exists(statusFile))
                                        {
                                            // This break ends only the scan of this folder's
                                            // files. The outer loop goes on with the next VM
                                            // folder, because statusUpdated is still false.
                                            break;
                                        }
                                        StringBuilder statusContent = new StringBuilder();
                                        bool readFailed = false;
                                        try
                                        {
                                            using (StreamReader reader = new StreamReader(statusFile))
                                            {
                                                string content = reader.ReadToEnd();
                                                // Every occurrence of the first looked-up text in
                                                // the file is replaced by the second.
                                                statusContent.Append(content.Replace(StringLookup.GetString(-588351526), StringLookup.GetString(-588351608)));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.alert(StringLookup.GetString(-588351873) + ex.Message, ServiceEvent.undef, string.Empty);
                                            readFailed = true;
                                        }
                                        if (!readFailed)
                                        {
                                            try
                                            {
                                                // A StreamWriter opened on a path overwrites the
                                                // file with the rewritten content.
                                                using (StreamWriter writer = new StreamWriter(statusFile))
                                                {
                                                    writer.Write(statusContent.ToString());
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.alert(StringLookup.GetString(-588351946) + ex.Message, ServiceEvent.undef, string.Empty);
                                            }
                                        }
                                        // Set even when the read failed, so no further folder is
                                        // tried.
                                        statusUpdated = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Only one closing message is printed: abort first, then the collected errors,
                    // then a generic failure text.
                    if (backupVSS.aborted)
                    {
                        Console.WriteLine(StringLookup.GetString(-588357051) + Translator.GetTrad(StringLookup.GetString(-588379505)));
                    }
                    else if (exceptions_logger.Length > 0)
                    {
                        Console.WriteLine(StringLookup.GetString(-588381974) + exceptions_logger.ToString());
                    }
                    else
                    {
                        Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588378785)));
                    }
                    Console.WriteLine(StringLookup.GetString(-588354824) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString());
                }
            }
            // Reached only by runs that did not return earlier. It turns Start back on in window
            // mode.
            if (updateUI)
            {
                startBackupButton.Dispatcher.Invoke(new Action(() => { startBackupButton.IsEnabled = true; }));
            }
        }

        /// <summary>
        /// Containment check for every destination path built from names sent by the service. Both
        /// paths are made absolute and given a trailing separator, so a candidate that equals the
        /// base folder still passes, and a sibling folder such as "D:\BackupX" is not taken as
        /// inside "D:\Backup". The match ignores case, as Windows paths do. An empty base or
        /// candidate resolves to the working directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string candidate)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(string.IsNullOrEmpty(candidate) ? "." : candidate);
            if (!full.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                full += Path.DirectorySeparatorChar;
            }
            // For example, a base of "D:\Backup" and a candidate of "D:\Backup\VM1\..\..\Win"
            // resolve to "D:\Backup\" and "D:\Win\", so the check returns false.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Moves each per-VM info file from the shared time-stamped folder into the folder of the
        /// VM whose data file carries the same GUID. It returns true only when every info file
        /// found was moved, and only then is the shared folder deleted. _movedBackupInfos is
        /// rebuilt on each call and maps each new info-file path to its VM folder name, which the
        /// retention cleanup uses afterwards.
        /// </summary>
        private bool MoveBackupInfoFiles(string rootPath, string backupTime)
        {
            _movedBackupInfos = new Dictionary<string, string>();
            // The shared folder for this time stamp has to exist. If it does not, GetFiles throws,
            // and the caller counts the run as failed.
            string[] infoFiles = Directory.GetFiles(rootPath + StringLookup.GetString(-588351762) + backupTime, StringLookup.GetString(-588351803));
            int movedCount = 0;
            // With no info files found, movedCount and the array length are both 0, so the shared
            // folder is deleted and true is returned.
            foreach (string infoFile in infoFiles)
            {
                string vmGuid = infoFile.Substring(infoFile.LastIndexOf('\\') + 1);
                // The GUID is cut out of the file name. Substring uses the length taken before
                // Replace, so the 17 characters dropped are counted on the unreplaced name.
                vmGuid = vmGuid.Replace(StringLookup.GetString(-588351791), string.Empty).Substring(0, vmGuid.Length - 17);
                bool moved = false;
                foreach (string vmDirectory in Directory.GetDirectories(rootPath))
                {
                    if (moved)
                    {
                        break;
                    }
                    string[] vmFiles = null;
                    try
                    {
                        vmFiles = Directory.GetFiles(Path.Combine(vmDirectory, backupTime), StringLookup.GetString(-588351497));
                    }
                    catch
                    {
                        // A VM folder without a subfolder for this time stamp is skipped.
                        continue;
                    }
                    foreach (string vmFile in vmFiles)
                    {
                        string vmFileName = vmFile.Substring(vmFile.LastIndexOf('\\') + 1);
                        // The last 4 characters of the data file name (a dot and a three-letter
                        // extension) are stripped so the bare GUID can be compared exactly.
                        if (string.Compare(vmGuid, vmFileName.Substring(0, vmFileName.Length - 4)) == 0)
                        {
                            // File.Move throws when the target already exists. The exception
                            // leaves this method, and the caller logs it as an error.
                            File.Move(infoFile, vmDirectory + StringLookup.GetString(-588460500) + backupTime + StringLookup.GetString(-588351835));
                            moved = true;
                            movedCount++;
                            _movedBackupInfos.Add(vmDirectory + StringLookup.GetString(-588460500) + backupTime + StringLookup.GetString(-588351835), vmDirectory.Substring(vmDirectory.LastIndexOf('\\') + 1));
                            break;
                        }
                    }
                }
            }
            // If even one info file has no matching VM folder, the shared folder is kept and false
            // is returned. The caller then counts the run as having errors and skips retention
            // cleanup.
            if (movedCount == infoFiles.Length)
            {
                FSHelper.SafeDeleteDirectory(rootPath + StringLookup.GetString(-588351811), true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on each progress tick of the remote stream. A pending pause blocks the downloading
        /// thread here until backupVSS.pauseSemaphore is released. Progress is a whole percentage.
        /// For example, 3 MB read of a 12 MB file gives 3*100/12 = 25. Integer division happens
        /// before the value is converted to double. _currentFileSize starts at 1 so the first tick
        /// cannot divide by zero.
        /// </summary>
        private void OnStreamProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (backupVSS.paused)
            {
                Logger.message(string.Empty, ServiceEvent.paused, _currentGUID);
                // The wait blocks the thread that raised the progress event, which is the one
                // reading the stream, so no more data is read until the release.
                backupVSS.pauseSemaphore.WaitOne();
                // The flag is cleared by the waiting side after it wakes. ResumeBackup only
                // releases the semaphore.
                backupVSS.paused = false;
                Logger.message(string.Empty, ServiceEvent.resumed, _currentGUID);
            }
            if (backupVSS.aborted)
            {
                ((ProgressStream)sender).Close();
                return;
            }
            ProgressStream stream = (ProgressStream)sender;
            double progress = 0d;
            try
            {
                progress = stream.Position * 100L / _currentFileSize;
            }
            catch
            {
            }
            // Raised with the current run ID, so Logger_StatusEvent passes it to HandleStatus.
            Logger.triggerEvent(ServiceEvent.progress, _currentGUID, string.Empty, progress);
        }
        #endregion

        #region Command files
        /// <summary>
        /// Checks command files whenever one is created, and also every 5 seconds while running.
        /// Both paths take _lock, so checks never overlap.
        /// </summary>
        private void WatchCommandFiles(object state)
        {
            // The watcher looks only in path, not in subfolders, and only its Created event is
            // handled. Files that already exist are found by the 5-second poll below.
            new FileSystemWatcher
            {
                Path = path,
                Filter = StringLookup.GetString(-588378133),
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess,
                IncludeSubdirectories = false,
                EnableRaisingEvents = true
            }.Created += new FileSystemEventHandler(OnCommandFileCreated);
            // The loop ends at most one sleep after running is cleared.
            while (running)
            {
                Thread.Sleep(5000);
                lock (_lock)
                {
                    CheckCommandFiles();
                }
            }
        }

        /// <summary>
        /// Static because it uses only static members. It runs on a watcher thread, not on the
        /// polling thread.
        /// </summary>
        private static void OnCommandFileCreated(object sender, FileSystemEventArgs e)
        {
            lock (_lock)
            {
                CheckCommandFiles();
            }
        }

        /// <summary>
        /// Abort wins: all three files are deleted and the backup is aborted. Pause and resume
        /// together cancel each other, both files are deleted, and nothing changes. Otherwise the
        /// single file is deleted and then acted on. Files are deleted before acting so one file
        /// causes one action.
        /// </summary>
        private static void CheckCommandFiles()
        {
            bool abort = false;
            bool pause = false;
            bool resume = false;
            // Every matching file in path is scanned first, so the decisions below see all
            // commands present at that moment.
            foreach (string commandFile in Directory.GetFiles(path, StringLookup.GetString(-588378133)))
            {
                if (commandFile.EndsWith(StringLookup.GetString(-588378310)))
                {
                    abort = true;
                }
                if (commandFile.EndsWith(StringLookup.GetString(-588378358)))
                {
                    resume = true;
                }
                if (commandFile.EndsWith(StringLookup.GetString(-588378341)))
                {
                    pause = true;
                }
            }
            if (abort)
            {
                DeleteCommandFile(StringLookup.GetString(-588378310));
                DeleteCommandFile(StringLookup.GetString(-588378358));
                DeleteCommandFile(StringLookup.GetString(-588378341));
                AbortBackup();
            }
            if (pause)
            {
                if (resume)
                {
                    DeleteCommandFile(StringLookup.GetString(-588378358));
                    DeleteCommandFile(StringLookup.GetString(-588378341));
                    return;
                }
                DeleteCommandFile(StringLookup.GetString(-588378341));
                PauseBackup();
            }
            if (resume)
            {
                DeleteCommandFile(StringLookup.GetString(-588378358));
                ResumeBackup();
            }
        }

        /// <summary>
        /// Pause works differently for each kind of backup. Local sets a flag backupVSS checks.
        /// remoteLocal asks the service. remote sets a flag the receive loop waits on.
        /// </summary>
        private static void PauseBackup()
        {
            switch (currentBackupType)
            {
                case BackupType.local:
                    try
                    {
                        backupVSS.paused = true;
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remoteLocal:
                    try
                    {
                        server.PauseLocalBackup(_currentGUID);
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remote:
                    // The paused event is logged here. The receive loop stops at its next buffer,
                    // when it sees the flag.
                    Logger.message(string.Empty, ServiceEvent.paused, _currentGUID);
                    pauseRemoteBackup = true;
                    break;
            }
        }

        private static void ResumeBackup()
        {
            switch (currentBackupType)
            {
                case BackupType.local:
                    try
                    {
                        // ResumeBackup does not clear backupVSS.paused. For a remote stream,
                        // OnStreamProgressChanged clears it after waking.
                        backupVSS.pauseSemaphore.Release();
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remoteLocal:
                    try
                    {
                        server.ResumeLocalBackup(_currentGUID);
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remote:
                    // The flag is cleared before the release, so the woken loop does not wait
                    // again at its next buffer.
                    pauseRemoteBackup = false;
                    try
                    {
                        remoteStandardBackupPauseSemaphore.Release();
                    }
                    catch
                    {
                    }
                    Logger.message(string.Empty, ServiceEvent.resumed, _currentGUID);
                    break;
            }
        }

        /// <summary>
        /// Abort also releases the pause semaphore so a thread blocked in a pause wakes up and sees
        /// the abort.
        /// </summary>
        private static void AbortBackup()
        {
            switch (currentBackupType)
            {
                case BackupType.local:
                    try
                    {
                        backupVSS.aborted = true;
                        try
                        {
                            backupVSS.pauseSemaphore.Release();
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remoteLocal:
                    try
                    {
                        // The local wait loop is stopped before the service is asked, so the wait
                        // ends even if the call fails.
                        _serviceBackupRunning = false;
                        server.AbortLocalBackup(_currentGUID);
                    }
                    catch
                    {
                    }
                    break;
                case BackupType.remote:
                    // For a remote run, abort is signalled through backupVSS.aborted, which the
                    // receive loop and OnStreamProgressChanged check.
                    backupVSS.aborted = true;
                    pauseRemoteBackup = false;
                    try
                    {
                        remoteStandardBackupPauseSemaphore.Release();
                    }
                    catch
                    {
                    }
                    break;
            }
        }

        private static void DeleteCommandFile(string fileName)
        {
            try
            {
                // File.Delete does nothing when the file is absent. Other failures, such as a
                // locked file, are ignored, so that file can be seen again on the next scan.
                File.Delete(path + StringLookup.GetString(-588460500) + fileName);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Status events
        /// <summary>
        /// Removes the status handler and frees the run ID. A calling window, if any, gets a posted
        /// message so it knows this window closed.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Removing the handler stops this window from receiving further status events.
            Logger.StatusEvent -= new EventHandler<Logger.StatusEventArgs>(Logger_StatusEvent);
            Logger.killUniqueID(_currentGUID);
            if (callingWindow != IntPtr.Zero)
            {
                NativeMethods.PostMessage(new HandleRef(null, callingWindow), 1093u, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private void Logger_StatusEvent(object sender, Logger.StatusEventArgs e)
        {
            // Events of other runs or windows that share the static Logger event are dropped.
            if (e.IdString == _currentGUID)
            {
                HandleStatus(e);
            }
        }

        /// <summary>
        /// One handler for local and service events. In console mode it prints progress lines and
        /// updates the file and byte counters. In window mode it updates the label, the progress
        /// bar or shows message boxes. Errors inside are logged and never rethrown.
        /// </summary>
        private void HandleStatus(Logger.StatusEventArgs e)
        {
            try
            {
                switch (e.Status)
                {
                    case ServiceEvent.undef:
                        Logger.message(StringLookup.GetString(-588351845) + e.ErrorText, ServiceEvent.undef, string.Empty);
                        break;
                    case ServiceEvent.status:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588357051) + Translator.GetTrad(e.ErrorText));
                        }
                        else
                        {
                            // Controls are reached through the dispatcher, since events can arrive
                            // on the backup or service threads.
                            backupStatusLabel.Dispatcher.Invoke(new Action(() => { backupStatusLabel.Content = Translator.GetTrad(e.ErrorText); }));
                        }
                        break;
                    case ServiceEvent.progress:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352153) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString()
                                + StringLookup.GetString(-588378194) + _currentFileName + StringLookup.GetString(-588378194) + e.Progress.ToString());
                        }
                        else
                        {
                            backupProgressBar.Dispatcher.Invoke(new Action(() => { backupProgressBar.Value = (double)e.Progress; }));
                        }
                        break;
                    // An error also ends the wait loop of a service-side backup.
                    case ServiceEvent.error:
                        _serviceBackupRunning = false;
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(e.ErrorText));
                        }
                        else
                        {
                            MessageBox.Show(StringLookup.GetString(-588352130) + Translator.GetTrad(e.ErrorText));
                        }
                        // Logged in both modes, with a prefix that depends on the mode.
                        Logger.error((_commandLineMode ? StringLookup.GetString(-588352171) : StringLookup.GetString(-588352184)) + Translator.GetTrad(e.ErrorText), ServiceEvent.undef, string.Empty);
                        break;
                    // The file counter is increased after the "finished" line, so that line shows
                    // the count before this file.
                    case ServiceEvent.fileCompleted:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352153) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString()
                                + StringLookup.GetString(-588378194) + _currentFileName + StringLookup.GetString(-588352217));
                            _filesCopied++;
                            Console.WriteLine(StringLookup.GetString(-588352206) + e.ErrorText + StringLookup.GetString(-588378194) + _currentFileSizeText);
                        }
                        break;
                    case ServiceEvent.message:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352249) + Translator.GetTrad(e.ErrorText));
                        }
                        break;
                    case ServiceEvent.fileSize:
                        if (_commandLineMode)
                        {
                            try
                            {
                                // The text is kept for the finished line. A text that does not
                                // parse leaves the byte total unchanged.
                                _currentFileSizeText = e.ErrorText;
                                _bytesCopied += Convert.ToInt64(e.ErrorText);
                            }
                            catch
                            {
                            }
                        }
                        break;
                    case ServiceEvent.fileName:
                        if (_commandLineMode)
                        {
                            _currentFileName = e.ErrorText;
                        }
                        break;
                    case ServiceEvent.fileStarted:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352153) + _filesCopied.ToString() + StringLookup.GetString(-588378194) + _bytesCopied.ToString()
                                + StringLookup.GetString(-588378194) + _currentFileName + StringLookup.GetString(-588352225));
                        }
                        break;
                    case ServiceEvent.paused:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352028));
                        }
                        break;
                    case ServiceEvent.resumed:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352008));
                        }
                        break;
                    case ServiceEvent.aborted:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352051));
                        }
                        break;
                    case ServiceEvent.vmStarted:
                        if (_commandLineMode)
                        {
                            // In the remote download vmStarted is raised just before
                            // vmDestination, so the destination line names the right VM.
                            _currentVMName = e.ErrorText;
                        }
                        break;
                    case ServiceEvent.vmDestination:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352090) + _currentVMName + StringLookup.GetString(-588378194) + e.ErrorText);
                        }
                        break;
                    // vmCompleted also ends the wait loop of a service-side backup.
                    case ServiceEvent.vmCompleted:
                        _serviceBackupRunning = false;
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352070) + e.ErrorText);
                        }
                        break;
                    case ServiceEvent.fatalError:
                        if (_commandLineMode)
                        {
                            Console.WriteLine(StringLookup.GetString(-588352070) + Translator.GetTrad(e.ErrorText));
                        }
                        else
                        {
                            MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588354923)), Translator.GetTrad(StringLookup.GetString(-588378785)), MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        break;
                    default:
                        // Unknown statuses are written as an alert with the status and its ID.
                        Logger.alert(StringLookup.GetString(-588352109) + e.Status.ToString() + StringLookup.GetString(-588352401) + e.IdString, ServiceEvent.undef, string.Empty);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure inside a case is logged here, so the code that raised the event never
                // sees it.
                Logger.error(StringLookup.GetString(-588352391) + ex.Message, ServiceEvent.undef, string.Empty);
            }
        }
        #endregion

        #region Service callbacks
        /// <summary>
        /// Notifications are posted to the context captured in the constructor. In console mode
        /// that context can be null, and Post would then throw.
        /// </summary>
        public void NotifyStatus(string status)
        {
            // The run ID is passed as state, but the callback does not use it.
            ctx.Post(new SendOrPostCallback(state =>
            {
                Logger.message(StringLookup.GetString(-588356829) + status, ServiceEvent.undef, string.Empty);
            }), _currentGUID);
        }

        public void NotifyAlert(string alert)
        {
            ctx.Post(new SendOrPostCallback(state =>
            {
                Logger.alert(StringLookup.GetString(-588356804) + alert, ServiceEvent.undef, string.Empty);
            }), _currentGUID);
        }

        public void NotifyError(string error)
        {
            ctx.Post(new SendOrPostCallback(state =>
            {
                Logger.error(StringLookup.GetString(-588356837) + error, ServiceEvent.undef, string.Empty);
            }), _currentGUID);
        }

        /// <summary>
        /// Service callbacks arrive on WCF threads because UseSynchronizationContext is false. Only
        /// events with the current run ID are handled, and they are handled on the calling thread.
        /// </summary>
        public void NotifyEvent(ServiceEvent status, string id = "", string text = "", float progress = 0f)
        {
            if (id == _currentGUID)
            {
                // HandleStatus runs on the callback thread, and its control updates go through
                // dispatchers.
                HandleStatus(new Logger.StatusEventArgs(status, progress, id, text));
                ctx.Post(new SendOrPostCallback(state => { }), _currentGUID);
            }
        }
        #endregion

        #region general buttons
        /// <summary>
        /// The custom folder dialog is tried first. If it throws, the Windows Forms dialog is used.
        /// Picking a folder sets the path and enables Run only when a VM is checked.
        /// </summary>
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            string selectedPath = string.Empty;
            try
            {
                FolderBrowser browser = new FolderBrowser();
                browser.SetShowNewFolderButton(true);
                // Cancel in the custom dialog leaves the path as it was.
                if (browser.ShowDialog() != DialogResultCode.OK)
                {
                    return;
                }
                selectedPath = browser.GetSelectedPath();
            }
            catch (Exception)
            {
                Logger.alert(StringLookup.GetString(-588374149), ServiceEvent.undef, string.Empty);
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.Description = StringLookup.GetString(-588374214);
                // The dialog result is not checked. An empty SelectedPath, as after a cancel, ends
                // the handler.
                dialog.ShowDialog();
                if (dialog.SelectedPath == string.Empty)
                {
                    return;
                }
                selectedPath = dialog.SelectedPath;
            }
            if (selectedPath.Length > 0)
            {
                choosenBackupPath = selectedPath;
                bool anySelected = false;
                foreach (VirtualMachine vm in loadedVMs)
                {
                    if (vm.backupEnabled)
                    {
                        anySelected = true;
                        break;
                    }
                }
                // Run is enabled only when a path is chosen and at least one VM is checked.
                if (anySelected)
                {
                    runBackupButton.IsEnabled = true;
                }
                else
                {
                    runBackupButton.IsEnabled = false;
                }
            }
            UpdateCredentialsButton();
        }

        /// <summary>
        /// Credentials apply only to share paths: the share prefix plus at least one more
        /// character.
        /// </summary>
        private void UpdateCredentialsButton()
        {
            if (backupPathTextBox.Text.StartsWith(StringLookup.GetString(-588460326)) && backupPathTextBox.Text.Length > 2)
            {
                credentialsButton.IsEnabled = true;
                return;
            }
            credentialsButton.IsEnabled = false;
        }

        private void OnStartBackupClick(object sender, RoutedEventArgs e)
        {
            // Disabled at once so a second click cannot start a second run. RunBackup turns it
            // back on in its failure handler and when it reaches its end.
            startBackupButton.IsEnabled = false;
            // Fresh threads and the current window position are taken for each start.
            InitializeWindowThreads();
            startBackupThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the application running after the window
            // closes.
            startBackupThread.IsBackground = true;
            startBackupThread.Start();
        }

        /// <summary>
        /// Clears the list and starts loading. async runs LoadVMs(true) on a background STA thread.
        /// Otherwise it loads on the calling thread without touching the UI. Threads are recreated
        /// each time because a Thread cannot be started twice.
        /// </summary>
        private void RefreshVMList(bool async, string host, string port)
        {
            // The list is cleared on the calling thread before any loading starts.
            loadedVMs.Clear();
            InitializeWindowThreads();
            if (_remoteMode)
            {
                // In local mode the stored host is left unchanged.
                _hostToConnect = host;
            }
            if (async)
            {
                getVMsListThread.SetApartmentState(ApartmentState.STA);
                getVMsListThread.IsBackground = true;
                getVMsListThread.Start();
                return;
            }
            LoadVMs(false);
        }

        /// <summary>
        /// A local address typed in remote mode switches to local mode.
        /// </summary>
        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {
            if (_remoteMode && NetworkHelper.IsLocalIpAddress(hostTextBox.Text))
            {
                localRadio.IsChecked = true;
            }
            RefreshVMList(true, hostTextBox.Text, string.Empty);
        }

        /// <summary>
        /// Saves the set and shuts the application down. In the saved list, each checked VM is its
        /// GUID plus one entry per checked disk, built by cleanString. The checksum is written only
        /// for remote sets, and console mode checks it only for those.
        /// </summary>
        private void OnRunBackupClick(object sender, RoutedEventArgs e)
        {
            bool anySelected = false;
            foreach (VirtualMachine vm in loadedVMs)
            {
                if (vm.backupEnabled)
                {
                    anySelected = true;
                    break;
                }
            }
            if (!anySelected)
            {
                MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588352470)));
                return;
            }

            string vmIds = string.Empty;
            string vmNames = string.Empty;
            string hdEntry = string.Empty;
            bool first = true;
            // For VM A with disk key k1 and VM B with none, vmIds becomes A, the disk prefix and
            // k1, then the VM separator and B. vmNames is built the same way with names in place
            // of GUIDs.
            foreach (VirtualMachine vm in loadedVMs)
            {
                if (vm.backupEnabled)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        vmIds += StringLookup.GetString(-588378194);
                        vmNames += StringLookup.GetString(-588378194);
                    }
                    vmIds += vm.GUID;
                    vmNames += vm.Name;
                    foreach (VirtualHD hd in vm.hdList)
                    {
                        if (hd.enabledForBackup)
                        {
                            hdEntry = StringLookup.GetString(-588471113) + cleanString(hd.type.ToString() + StringLookup.GetString(-588471962) + hd.controllerNumber.ToString()
                                + StringLookup.GetString(-588471962) + hd.driveNumber.ToString());
                            vmIds += hdEntry;
                            vmNames += hdEntry;
                        }
                    }
                }
            }
            // Credentials are forced to the current user for any non-share path.
            if (!backupPathTextBox.Text.StartsWith(StringLookup.GetString(-588460326)))
            {
                UseCurrentCredentials = true;
            }
            IniFile INI = new IniFile(backupSetPath);
            // Local sets use the reserved local section name. Remote sets use the name of the
            // connected host.
            string section = StringLookup.GetString(-588382182);
            if (_remoteMode)
            {
                section = ServiceHostName;
                // The port found by the last discovery is saved even when automatic port is
                // chosen.
                INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588356994), ServicePort.ToString());
                // An empty port box or the default text is saved as automatic port.
                if (portTextBox.Text.ToUpperInvariant() == StringLookup.GetString(-588352278) || portTextBox.Text.Length == 0)
                {
                    INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588354096), StringLookup.GetString(-588469187));
                }
                else
                {
                    INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588354096), StringLookup.GetString(-588462663));
                }
                // The checksum covers vmIds only, and console mode recomputes it from the saved
                // list before a remote run.
                INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588356696),
                    StringHelper.TextAsHex(HashHelper.Sha512(TntCryptoUtils.AES128_Encrypt(vmIds, KeyCollector.RequestKey(KeyCollector.KeyType.M)))));
            }
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588356679), vmIds);
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588352271), vmNames);
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357174), choosenBackupPath);
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357015),
                listFoldersCheckBox.IsChecked == true ? StringLookup.GetString(-588469187) : StringLookup.GetString(-588462663));
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357204), RemoteDomain);
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357248), RemoteUser);
            string encryptedPassword = string.Empty;
            // An empty password is stored as empty text, and the edit path decrypts only non-empty
            // values, so both cases load back unchanged.
            if (RemotePassword.Length > 0)
            {
                encryptedPassword = TntCryptoUtils.AES128_Encrypt(RemotePassword, KeyCollector.RequestKey(KeyCollector.KeyType.C));
            }
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357222), encryptedPassword);
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357157),
                UseCurrentCredentials ? StringLookup.GetString(-588469187) : StringLookup.GetString(-588462663));
            // The retention text is stored as shown. The console and edit paths parse it back with
            // Convert.ToInt32.
            INI.IniWriteValue(StringLookup.GetString(-588356642) + section, StringLookup.GetString(-588357477), retentionTextBlock.Text);
            // Saving ends the application. This handler does not run a backup.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Replaces the two separator strings in a disk key, so a key can never split a saved
        /// entry.
        /// </summary>
        private string cleanString(string name)
        {
            // Each separator is replaced by its own looked-up substitute, the VM separator first.
            return name.Replace(StringLookup.GetString(-588378194), StringLookup.GetString(-588352316)).Replace(StringLookup.GetString(-588471113), StringLookup.GetString(-588352297));
        }

        private void UpdateRunBackupButton()
        {
            // A null path disables Run. An empty path disables it too, further down.
            if (choosenBackupPath == null)
            {
                runBackupButton.IsEnabled = false;
                return;
            }
            bool anySelected = false;
            foreach (VirtualMachine vm in loadedVMs)
            {
                if (vm.backupEnabled)
                {
                    anySelected = true;
                    break;
                }
            }
            if (anySelected && choosenBackupPath.Length > 0)
            {
                runBackupButton.IsEnabled = true;
                return;
            }
            runBackupButton.IsEnabled = false;
        }

        private void OnExitClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnCredentialsClick(object sender, RoutedEventArgs e)
        {
            string section = StringLookup.GetString(-588382182);
            if (_remoteMode)
            {
                // In remote mode the section name comes from the host box text.
                section = hostTextBox.Text;
            }
            SettingsDialog dialog = new SettingsDialog(StringLookup.GetString(-588356642) + section, backupPathTextBox.Text);
            if (RemoteDomain != null)
            {
                dialog.SetDomain(RemoteDomain);
            }
            if (RemoteUser != null)
            {
                dialog.SetUser(RemoteUser);
            }
            if (RemotePassword != null)
            {
                dialog.SetPassword(RemotePassword);
            }
            dialog.SetUseCurrentCredentials(UseCurrentCredentials);
            dialog.Owner = this;
            dialog.ShowDialog();
            // A cancelled dialog changes nothing.
            if (dialog.confirmed)
            {
                if (!dialog.GetUseCurrentCredentials())
                {
                    RemoteDomain = dialog.GetDomain();
                    RemoteUser = dialog.GetUser();
                    RemotePassword = dialog.GetPassword();
                    UseCurrentCredentials = false;
                    return;
                }
                // Choosing current credentials clears the stored account, so none of it is saved
                // with the set.
                RemoteDomain = string.Empty;
                RemoteUser = string.Empty;
                RemotePassword = string.Empty;
                UseCurrentCredentials = true;
            }
        }
        #endregion

        #region tree view
        private void OnVMChecked(object sender, RoutedEventArgs e)
        {
            // The check box's DataContext is the VM row it belongs to.
            VirtualMachine vm = (VirtualMachine)((CheckBox)sender).DataContext;
            // Both disk lists are updated because RunBackup reads each list on its own.
            foreach (VirtualHD hd in vm.hdList)
            {
                hd.enabledForBackup = true;
            }
            foreach (VirtualHD hd in vm.observableHdList)
            {
                hd.enabledForBackup = true;
            }
            // The tree is refreshed so the disk check boxes show the new flags.
            RefreshTree();
            UpdateRunBackupButton();
        }

        private void OnVMUnchecked(object sender, RoutedEventArgs e)
        {
            VirtualMachine vm = (VirtualMachine)((CheckBox)sender).DataContext;
            foreach (VirtualHD hd in vm.hdList)
            {
                hd.enabledForBackup = false;
            }
            foreach (VirtualHD hd in vm.observableHdList)
            {
                hd.enabledForBackup = false;
            }
            RefreshTree();
            UpdateRunBackupButton();
        }

        /// <summary>
        /// Checking a disk also checks its VM. Disks are matched by path, so the first VM with a
        /// disk at that path is the one checked.
        /// </summary>
        private void OnHDChecked(object sender, RoutedEventArgs e)
        {
            VirtualHD checkedHD = (VirtualHD)((CheckBox)sender).DataContext;
            bool found = false;
            foreach (VirtualMachine vm in loadedVMs)
            {
                foreach (VirtualHD hd in vm.observableHdList)
                {
                    if (hd.path == checkedHD.path)
                    {
                        vm.backupEnabled = true;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            RefreshTree();
            UpdateRunBackupButton();
        }

        /// <summary>
        /// Unchecking the last checked disk of a VM unchecks the VM. The VM is found by disk path.
        /// </summary>
        private void OnHDUnchecked(object sender, RoutedEventArgs e)
        {
            VirtualHD uncheckedHD = (VirtualHD)((CheckBox)sender).DataContext;
            bool noneEnabled = true;
            bool found = false;
            foreach (VirtualMachine vm in loadedVMs)
            {
                // Reset for each VM, so only the disks of the VM that holds the unchecked disk
                // decide.
                noneEnabled = true;
                foreach (VirtualHD hd in vm.observableHdList)
                {
                    if (hd.enabledForBackup)
                    {
                        noneEnabled = false;
                    }
                    if (hd.path == uncheckedHD.path)
                    {
                        found = true;
                    }
                }
                if (found)
                {
                    if (!noneEnabled)
                    {
                        break;
                    }
                    vm.backupEnabled = false;
                    break;
                }
            }
            RefreshTree();
            UpdateRunBackupButton();
        }

        //refreshes the tree items keeping selection and expansion
        private void RefreshTree()
        {
            string selectedGuid = string.Empty;
            List<TreeItemState> states = new List<TreeItemState>();
            // Expansion and selection are saved by VM GUID before Items.Refresh regenerates the
            // containers, then put back on the new ones.
            for (int i = 0; i < vmTreeView.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)vmTreeView.ItemContainerGenerator.ContainerFromIndex(i);
                string guid = ((VirtualMachine)item.DataContext).GUID;
                states.Add(new TreeItemState(guid, item.IsExpanded));
                if (item.IsSelected)
                {
                    selectedGuid = guid;
                }
            }
            vmTreeView.Items.Refresh();
            for (int i = 0; i < vmTreeView.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)vmTreeView.ItemContainerGenerator.ContainerFromIndex(i);
                VirtualMachine vm = (VirtualMachine)item.DataContext;
                if (vm.GUID == selectedGuid)
                {
                    item.IsSelected = true;
                }
                // Only items saved as expanded are expanded again. The others are left as the
                // refresh leaves them.
                foreach (TreeItemState state in states)
                {
                    if (state.GetId() == vm.GUID)
                    {
                        if (!state.GetExpanded())
                        {
                            break;
                        }
                        item.IsExpanded = true;
                        break;
                    }
                }
            }
        }

        private void OnCheckAll(object sender, RoutedEventArgs e)
        {
            // Every VM and both of its disk lists are checked, then the tree and the Run button
            // are updated.
            foreach (VirtualMachine vm in loadedVMs)
            {
                vm.backupEnabled = true;
                foreach (VirtualHD hd in vm.hdList)
                {
                    hd.enabledForBackup = true;
                }
                foreach (VirtualHD hd in vm.observableHdList)
                {
                    hd.enabledForBackup = true;
                }
            }
            RefreshTree();
            UpdateRunBackupButton();
        }

        private void OnUncheckAll(object sender, RoutedEventArgs e)
        {
            foreach (VirtualMachine vm in loadedVMs)
            {
                vm.backupEnabled = false;
                foreach (VirtualHD hd in vm.hdList)
                {
                    hd.enabledForBackup = false;
                }
                foreach (VirtualHD hd in vm.observableHdList)
                {
                    hd.enabledForBackup = false;
                }
            }
            RefreshTree();
            UpdateRunBackupButton();
        }
        #endregion

        #region options
        private void OnIncreaseRetention(object sender, RoutedEventArgs e)
        {
            // There is no upper limit. A text that does not parse makes Convert.ToInt32 throw.
            int value = Convert.ToInt32(retentionTextBlock.Text);
            retentionTextBlock.Text = (value + 1).ToString();
        }

        /// <summary>
        /// Retention never goes below 1 from the buttons. A text that does not parse throws.
        /// </summary>
        private void OnDecreaseRetention(object sender, RoutedEventArgs e)
        {
            int value = Convert.ToInt32(retentionTextBlock.Text);
            if (value > 1)
            {
                retentionTextBlock.Text = (value - 1).ToString();
            }
        }

        private void OnLocalChecked(object sender, RoutedEventArgs e)
        {
            _remoteMode = false;
            // Control updates are wrapped, so a failure there, such as a control not yet created,
            // is ignored. The list is cleared either way.
            try
            {
                contentGrid.Margin = new Thickness(0, 31, 0, 0);
                remotePanel.Visibility = Visibility.Hidden;
                UpdateRunBackupButton();
            }
            catch
            {
            }
            loadedVMs.Clear();
        }

        /// <summary>
        /// The content is moved down by the height of the remote row (31 to 62) and the list is
        /// cleared.
        /// </summary>
        private void OnRemoteChecked(object sender, RoutedEventArgs e)
        {
            _remoteMode = true;
            contentGrid.Margin = new Thickness(0, 62, 0, 0);
            remotePanel.Visibility = Visibility.Visible;
            loadedVMs.Clear();
            // Run is re-evaluated after the list is cleared.
            UpdateRunBackupButton();
        }

        private void OnHostKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the host box starts a load, the same way the connect button does.
            if (e.Key == Key.Return)
            {
                if (_remoteMode && NetworkHelper.IsLocalIpAddress(hostTextBox.Text))
                {
                    localRadio.IsChecked = true;
                }
                RefreshVMList(true, hostTextBox.Text, string.Empty);
            }
        }

        private void OnConnectClick(object sender, RoutedEventArgs e)
        {
            if (_remoteMode && NetworkHelper.IsLocalIpAddress(hostTextBox.Text))
            {
                localRadio.IsChecked = true;
            }
            RefreshVMList(true, hostTextBox.Text, string.Empty);
        }

        private void OnBackupPathChanged(object sender, TextChangedEventArgs e)
        {
            // Both buttons follow the path text on every change.
            UpdateCredentialsButton();
            UpdateRunBackupButton();
        }

        /// <summary>
        /// While the box holds the default text, the first valid keystroke replaces the whole text.
        /// The default text itself is rejected as input.
        /// </summary>
        private void OnPortPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (portTextBox.Text.ToUpperInvariant() == StringLookup.GetString(-588352278))
            {
                if (!IsInvalidPortText(e.Text))
                {
                    portTextBox.Text = e.Text;
                    if (portTextBox.Text.Length > 0)
                    {
                        portTextBox.SelectionStart = portTextBox.Text.Length;
                    }
                }
                // Marked handled so WPF does not also insert the typed text.
                e.Handled = true;
                return;
            }
            // Outside the default-text case, input is blocked only when it is invalid.
            e.Handled = IsInvalidPortText(e.Text);
        }

        private static bool IsInvalidPortText(string text)
        {
            // A match of the looked-up pattern marks the text invalid, and so does the default
            // text itself.
            Regex regex = new Regex(StringLookup.GetString(-588352351));
            if (regex.IsMatch(text) || text.ToUpperInvariant() == StringLookup.GetString(-588352278))
            {
                return true;
            }
            return false;
        }

        private void OnPortPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Only text can be pasted, and only when it passes the same check as typed input.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                if (IsInvalidPortText((string)e.DataObject.GetData(typeof(string))))
                {
                    e.CancelCommand();
                    return;
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void OnPortPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (portTextBox.Text.ToUpperInvariant() == StringLookup.GetString(-588352278))
            {
                // Backspace or Delete on the default text clears the whole box.
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    portTextBox.Text = string.Empty;
                }
            }
            // Enter starts a load with the current host.
            if (e.Key == Key.Return)
            {
                if (_remoteMode && NetworkHelper.IsLocalIpAddress(hostTextBox.Text))
                {
                    localRadio.IsChecked = true;
                }
                RefreshVMList(true, hostTextBox.Text, portTextBox.Text);
            }
        }

        /// <summary>
        /// An empty or reserved text in the port box goes back to the default text.
        /// </summary>
        private void OnPortLostFocus(object sender, RoutedEventArgs e)
        {
            if (portTextBox.Text.Length == 0 || portTextBox.Text == StringLookup.GetString(-588462663))
            {
                portTextBox.Text = StringLookup.GetString(-588354216);
            }
        }
        #endregion

        /// <summary>
        /// Disables refresh and connect while loading, so two loads cannot run at once. They are
        /// enabled again afterwards.
        /// </summary>
        private void LoadVMsThread()
        {
            refreshButton.Dispatcher.Invoke(new Action(() => { refreshButton.IsEnabled = false; }));
            refreshImage.Dispatcher.Invoke(new Action(() => { refreshImage.IsEnabled = false; }));
            connectButton.Dispatcher.Invoke(new Action(() => { connectButton.IsEnabled = false; }));
            // Runs on the loader thread. The three buttons are toggled through their dispatchers
            // around the load.
            LoadVMs(true);
            refreshButton.Dispatcher.Invoke(new Action(() => { refreshButton.IsEnabled = true; }));
            refreshImage.Dispatcher.Invoke(new Action(() => { refreshImage.IsEnabled = true; }));
            connectButton.Dispatcher.Invoke(new Action(() => { connectButton.IsEnabled = true; }));
        }
    }
}
