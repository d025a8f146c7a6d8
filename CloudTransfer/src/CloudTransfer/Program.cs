/*
 * Reads the startup arguments and, depending on the first one, runs an unattended upload of a
 * backup set to a cloud container, opens one of several windows, or writes the list of containers
 * to a file in the work folder. The upload path takes files one at a time from a scanner and
 * decides for each one, through the bridge's rules, whether to send it. Its counters live in
 * static fields that a separate progress thread reads. Stop, pause and resume are requested from
 * outside by creating flag files in the work folder. Both a FileSystemWatcher and the progress
 * thread run CheckFlags under watcherLock, which clears keepRunning or drives the transfer's pause
 * semaphore. Results go to the console as lines built from looked-up strings.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using CommonLogic.AbstractClasses;
using CommonLogic.Components;
using CommonLogic.Legacy;
using CommonLogic.Objects;
using CommonLogic.Objects.ClassessUtils;

namespace CloudTransfer
{
	/// <summary>
	/// Logica di interazione per App.xaml
	/// </summary>
	public sealed partial class BackupApplication : Application
	{
        /// <summary>
        /// Named mutex used by the window command to detect another running instance; the handle
        /// stays open in this static field for the life of the process.
        /// </summary>
        static Mutex instanceMutex;
        /// <summary>
        /// True while RunBackup's loop is active; ReportProgress keeps printing only while both
        /// this flag and keepRunning are true.
        /// </summary>
        public static bool transferRunning = false;
        /// <summary>
        /// Set while a locked file is being copied through a shadow copy; during that time
        /// ReportProgress prints nothing and rechecks every 2 seconds.
        /// </summary>
        public static bool usingShadowCopy = false;
        /// <summary>
        /// Appended to the mutex name, so only processes using the same value see each other as
        /// running instances.
        /// </summary>
        private static string applicationGuid = StringLookup.GetString(-588381345);
        // inizio nuova gestione
        public static int processedFiles = 0; //conteggio files processati (success/fail)
        /// <summary>
        /// Incremented under counterLock only when a file was uploaded and no console error was
        /// recorded for it.
        /// </summary>
        public static int copiedFiles = 0; //conteggio files uploadati in questa sessione
        /// <summary>
        /// Int64 so that totals above 2 GB do not overflow; grows by each uploaded file's fileSize.
        /// </summary>
        public static Int64 copiedBytes = 0; //conteggio vincolo cloud
        /// <summary>
        /// Written by the upload loop under counterLock and read by the progress thread for its
        /// lines.
        /// </summary>
        public static string currentFileName = String.Empty; //current file uploading
        // fine nuova gestione
        String[] arguments;
        /// <summary>
        /// Created only when the cloud type matches the first accepted name; shared by the upload
        /// loop and ReportProgress, which reads currentFileByteDone from it.
        /// </summary>
        public static CloudClass ActiveCloud;
        /// <summary>
        /// Replaced with a new object for every file. CheckFlags and ReportProgress act on
        /// whichever object is current, so a pause or abort lands on the file being handled at that
        /// moment.
        /// </summary>
        public static CommonLogic.Objects.transferDetails ActiveTransfer = null;
        /// <summary>
        /// Reassigned at startup after FolderManager.Initialize, so the value read later is the
        /// initialized directory.
        /// </summary>
        public static String workFolder = CommonLogic.Components.FolderManager.LocalDirectory;
        /// <summary>
        /// Cleared only by a stop flag in CheckFlags. The main loop, the progress thread and the
        /// error reporting all check it.
        /// </summary>
        public static bool keepRunning = true;
        /// <summary>
        /// Serializes CheckFlags between watcher events and the progress thread, so two scans never
        /// delete flags or touch the semaphore at the same time.
        /// </summary>
        public static Object watcherLock = new Object();
        /// <summary>
        /// Null until Application_Startup creates it, so any lock on it before startup would throw.
        /// </summary>
        private static Object counterLock = null;
        /// <summary>
        /// Divisor for the progress percentage; a zero size makes ReportProgress print a fixed
        /// string instead of dividing.
        /// </summary>
        public static Int64 currentFileSize = 0;
        /// <summary>
        /// batchCopied, batchErrors and lastBatchError count only since the last element report;
        /// OnNextElement prints them and then resets them.
        /// </summary>
        public static int batchCopied=0;
        public static int batchErrors = 0;
        public static String lastBatchError = String.Empty;
        /// <summary>
        /// Makes the first NextElement event print nothing.
        /// </summary>
        public static bool firstReport = true;
        /// <summary>
        /// Appended to every element report line printed by OnNextElement.
        /// </summary>
        public static string currentContainer = string.Empty;

        /// <summary>
        /// Startup handler: sets up COM security and global state, parses the arguments, then
        /// dispatches on the first argument. Most command paths end the process with
        /// Environment.Exit after a 2 second pause, so that the console output can be read first.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Sets process-wide COM security with no authentication and impersonate level. A
                // failing HRESULT becomes an exception that is only logged, and startup continues.
                // It has to run before the process does other COM work, which is why it comes
                // first.
                Marshal.ThrowExceptionForHR(NativeMethods.CoInitializeSecurity(IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero,
                    NativeMethods.RpcAuthnLevel.None, NativeMethods.RpcImpLevel.Impersonate, IntPtr.Zero,
                    NativeMethods.EoAuthnCap.None, IntPtr.Zero));
            }
            catch (Exception securityError)
            {
                Logger.message(StringLookup.GetString(-588381868) + securityError.Message);
            }

            // Created before any command path can lock it.
            counterLock = new Object();
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Fills the arguments array. If parsing fails, the process prints a message, waits 2
            // seconds and exits with code 0.
            if (!ParseArguments(e.Args))
            {
                Console.WriteLine(StringLookup.GetString(-588381896));
                Thread.Sleep(2000);
                Environment.Exit(0);
                return;
            }

            // The unhandled-exception dialog is attached only once the arguments are valid.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            FolderManager.Initialize();
            workFolder = FolderManager.LocalDirectory;
            // Fixed positions: index 4 and 3 go to Translator and index 2 to Feedback. The backup
            // command reads up to index 10, so arguments must have at least 11 entries for it.
            Translator.setParameters(arguments[4], arguments[3]);
            Feedback.setUIDPath(arguments[2]);
            MachineInfo.fillMachineInfo();
            AppBootstrap.aifd();

            try
            {
                // ToUpper makes the command match regardless of the case in which it was typed.
                String command = arguments[0].ToUpper();
                if (command == StringLookup.GetString(-588381940))
                {
                    // Argument map for the backup command: 5 is the cloud type, 7 the source set,
                    // 8 the user, 9 the password, 10 the container, 1 the VSS mode and 6 the
                    // overwrite mode. This differs from the list and window commands, where 6 and
                    // 7 hold the user and password.
                    RunBackup(arguments[5], arguments[7], arguments[8], arguments[9], arguments[10], arguments[1], arguments[6]);
                }
                else if (command == StringLookup.GetString(-588381927))
                {
                    bool createdNew;
                    // When the named mutex already exists, the existing window is found by its
                    // title, brought to the foreground, and this process exits.
                    instanceMutex = new Mutex(true, StringLookup.GetString(-588381764) + applicationGuid, out createdNew);
                    if (createdNew)
                    {
                        // Ownership is released at once, but the handle stays open in
                        // instanceMutex, so the named object keeps existing and a later launch
                        // gets createdNew false.
                        instanceMutex.ReleaseMutex();
                    }
                    else
                    {
                        IntPtr runningWindow = NativeMethods.FindWindow(null, StringLookup.GetString(-588381810));
                        if (runningWindow != IntPtr.Zero)
                        {
                            NativeMethods.SetForegroundWindow(runningWindow);
                        }
                        Environment.Exit(0);
                        return;
                    }

                    // Credentials are applied to the window only when index 7 is non-empty: 6 is
                    // the user, 5 the engine, 7 the password and 8 an optional start container.
                    CloudStorageWindow mainWindow = new CloudStorageWindow(arguments[1], false, arguments[2]);
                    if (arguments[7] != String.Empty)
                    {
                        mainWindow.username = arguments[6];
                        mainWindow.cloudEngine = arguments[5];
                        if (arguments[7] != String.Empty)
                        {
                            mainWindow.password = arguments[7];
                            if (arguments[8] != String.Empty)
                            {
                                mainWindow.startContainer = arguments[8];
                            }
                        }
                    }
                    mainWindow.Show();
                }
                else if (command == StringLookup.GetString(-588381720))
                {
                    // Index 5 is the cloud type, 6 the user and 7 the password.
                    ListContainers(arguments[5], arguments[6], arguments[7]);
                }
                else if (command == StringLookup.GetString(-588381708))
                {
                    // Passes e.Args[0], the raw first argument, to the restart. A
                    // non-administrator process starts an elevated copy and exits. Index 5 must
                    // parse as an Int32 window handle; otherwise Convert throws and the outer
                    // catch exits.
                    RestartIfNotAdministrator(e.Args[0]);
                    BackupWindow configureWindow = new BackupWindow(BackupWindow.BackupOperation.Configure, String.Empty, String.Empty)
                    {
                        backupSetPath = arguments[6],
                        callingWindow = (IntPtr)Convert.ToInt32(arguments[5])
                    };
                    // Disables the calling window until Application_Exit re-enables it.
                    ShowCentered(configureWindow, arguments[5]);
                }
                else if (command == StringLookup.GetString(-588381756))
                {
                    RestartIfNotAdministrator(e.Args[0]);
                    // Indexes 6 and 7 go to the constructor, and index 6 is also set as
                    // backupSetPath.
                    BackupWindow restoreWindow = new BackupWindow(BackupWindow.BackupOperation.Restore, arguments[6], arguments[7])
                    {
                        backupSetPath = arguments[6],
                        callingWindow = (IntPtr)Convert.ToInt32(arguments[5])
                    };
                    ShowCentered(restoreWindow, arguments[5]);
                }
                else if (command == StringLookup.GetString(-588381739))
                {
                    // Administrator rights are demanded only when index 7 equals one specific
                    // looked-up string; otherwise a message is printed and the process exits with
                    // code 1.
                    if (!IsAdministrator() && arguments[7] == StringLookup.GetString(-588382182))
                    {
                        Console.WriteLine(StringLookup.GetString(-588381974) + Translator.GetTrad(StringLookup.GetString(-588382101)));
                        Environment.Exit(1);
                        Application.Current.Shutdown();
                    }
                    // Constructing the window in Execute mode is the whole operation; it is never
                    // shown, and the process exits with code 0 after 2 seconds.
                    new BackupWindow(BackupWindow.BackupOperation.Execute, arguments[6], arguments[7]);
                    Thread.Sleep(2000);
                    Environment.Exit(0);
                }
                else if (command == StringLookup.GetString(-588381784))
                {
                    RestartIfNotAdministrator(e.Args[0]);
                    // Requires elevation like configure and restore, then is shown centered over
                    // the window whose handle is at index 5.
                    ProgressWindow progressWindow = new ProgressWindow();
                    ShowCentered(progressWindow, arguments[5]);
                }
                else
                {
                    // An unknown command only prints a translated message; this branch does not
                    // call Environment.Exit.
                    Console.WriteLine(Translator.GetTrad(StringLookup.GetString(-588381954)));
                }
            }
            catch (Exception startError)
            {
                // Any exception from a command, including a bad handle number or a short arguments
                // array, is printed, and the process exits with code 0 after 2 seconds.
                Console.WriteLine(startError.Message);
                Thread.Sleep(2000);
                Environment.Exit(0);
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Re-enables the calling window that ShowCentered disabled, so the caller is not left
            // locked when this process ends normally.
            UraniumConsole.EnableWindow();
        }

        /// <summary>
        /// Returns normally when already elevated; otherwise starts an elevated copy, shows a
        /// translated message box and exits with code 1.
        /// </summary>
        private static void RestartIfNotAdministrator(String firstArgument)
        {
            if (!IsAdministrator())
            {
                new RunAsAdmin().RestartAsAdministrator(firstArgument);
                MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588382101)));
                Environment.Exit(1);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// The order matters: the caller's handle must be stored before DisableWindow and centering
        /// can use it, and the window is shown last.
        /// </summary>
        private static void ShowCentered(Window window, String callingWindowHandle)
        {
            UraniumConsole.SetWindowHandle(callingWindowHandle);
            UraniumConsole.DisableWindow();
            UraniumConsole.SetCenterWindow(window);
            window.Show();
        }

        private bool ParseArguments(string[] startArguments)
        //parse parametri forniti allo start
        {
           // The call receives this instance and the raw startup arguments, and its result is cast
           // to Boolean. The arguments field is not assigned anywhere else in this class.
           return (Boolean)ObjectInvoker.sqj().qyc(ObjectInvoker.sqk(), "._*1)]=PP_", new object[] { this, startArguments });
        }

        /// <summary>
        /// Logs the exception, prints a translated line with its message, blocks on a modal error
        /// dialog, and exits with code 0 once the dialog is closed.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exception = (Exception)args.ExceptionObject;
            Logger.alert(StringLookup.GetString(-588381495));
            Logger.error(exception);
            Console.WriteLine(StringLookup.GetString(-588381536) + Translator.GetTrad(StringLookup.GetString(-588381516)) + StringLookup.GetString(-588381845) + exception.Message);
            ErrorDialog errorDialog = new ErrorDialog();
            errorDialog.ShowDialog();
            Environment.Exit(0);
        }
        
        /// <summary>
        /// Connects to the cloud and writes each container name on its own line to a file in
        /// workFolder. It then prints a completion line and exits. Every failure prints a prefixed
        /// message, waits 2 seconds and exits with code 0.
        /// </summary>
        private static void ListContainers(String cloudType, String userName, String password)
        {
            String cloudName = cloudType.ToUpper();
            // The first name creates an AzureCloudProvider. A second accepted name passes the
            // check without creating a provider, and any other name exits.
            if (cloudName == StringLookup.GetString(-588381989))
            {
                ActiveCloud = new AzureCloudProvider();
            }
            else if (cloudName != StringLookup.GetString(-588382041))
            {
                Console.WriteLine(StringLookup.GetString(-588382036) + Translator.GetTrad(StringLookup.GetString(-588382077)));
                Thread.Sleep(2000);
                Environment.Exit(0);
                return;
            }

            try
            {
                ActiveCloud.setLoginParameters(userName, password);
                ActiveCloud.connect();
            }
            catch
            {
                Console.WriteLine(StringLookup.GetString(-588382036) + Translator.GetTrad(StringLookup.GetString(-588378254)));
                Thread.Sleep(2000);
                Environment.Exit(0);
            }

            try
            {
                // Opening a StreamWriter on a path replaces any existing file, so the list always
                // holds only the latest result.
                StreamWriter containerWriter = new StreamWriter(System.IO.Path.Combine(workFolder, StringLookup.GetString(-588378284)));
                foreach (string containerName in ActiveCloud.getContainers())
                {
                    containerWriter.WriteLine(containerName);
                }
                containerWriter.Close();
            }
            catch (Exception writeError)
            {
                Console.WriteLine(StringLookup.GetString(-588382036) + writeError.Message);
                Thread.Sleep(2000);
                Environment.Exit(0);
            }

            Console.WriteLine(StringLookup.GetString(-588378325));
            Thread.Sleep(2000);
            Environment.Exit(0);
        }

        /// <summary>
        /// Uploads every file of the source set to the container. It decides per file whether to
        /// write, falls back to a shadow copy for locked files, and prints progress and result
        /// lines. It exits the process when it finishes or on a fatal error.
        /// </summary>
        private static void RunBackup(String cloudType, String sourceSet, String userName, String password, String container, String vssMode, String overwriteMode)
        {
            String cloudName = cloudType.ToUpper();
            if (cloudName == StringLookup.GetString(-588381989))
            {
                ActiveCloud = new AzureCloudProvider();
            }
            else if (cloudName != StringLookup.GetString(-588382041))
            {
                Console.WriteLine(StringLookup.GetString(-588381536) + Translator.GetTrad(StringLookup.GetString(-588382077)));
                Thread.Sleep(2000);
                Environment.Exit(0);
                return;
            }

            currentContainer = container;
            // The bridge gets the same looked-up string as the backup command and reads the VSS
            // and overwrite modes from numeric text.
            UraniumBridge bridge = new UraniumBridge(StringLookup.GetString(-588381940));
            bridge.SetVssFromNumber(vssMode);
            bridge.SetOverwriteFromNumber(overwriteMode);
            vssBackup shadowCopy = new vssBackup();
            // Becomes true once any shadow copy succeeds, so that CleanShadowCopies runs at the
            // end or on a fatal error.
            bool shadowUsed = false;

            try
            {
                // Only stores the credentials here; the connection is opened later, after the
                // scanner has reported its element errors.
                ActiveCloud.setLoginParameters(userName, password);
            }
            catch (System.Exception)
            {
                Console.WriteLine(StringLookup.GetString(-588381536) + Translator.GetTrad(StringLookup.GetString(-588378254)));
                Thread.Sleep(2000);
                Environment.Exit(0);
            }

            // Must be true before the progress thread starts, or its loop would end at once.
            transferRunning = true;

            // Removes leftover stop, resume and pause flags, so that a request from an earlier run
            // does not act on this one.
            DeleteFlag(StringLookup.GetString(-588378310));
            DeleteFlag(StringLookup.GetString(-588378358));
            DeleteFlag(StringLookup.GetString(-588378341));

            // Watches only the top level of workFolder for files matching the flag pattern; each
            // Created event runs CheckFlags through OnFlagCreated.
            System.IO.FileSystemWatcher flagWatcher = new System.IO.FileSystemWatcher();
            flagWatcher.Path = workFolder;
            flagWatcher.Filter = StringLookup.GetString(-588378133);
            flagWatcher.NotifyFilter = ((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite) 
                        | System.IO.NotifyFilters.LastAccess);
            flagWatcher.IncludeSubdirectories = false;
            flagWatcher.EnableRaisingEvents = true;
            flagWatcher.Created += new System.IO.FileSystemEventHandler(OnFlagCreated);

            Thread progressThread;
            // Created here but started only after ActiveTransfer has been assigned, because
            // ReportProgress reads ActiveTransfer.pause right away.
            progressThread = new Thread(new ThreadStart(ReportProgress));
            batchCopied = 0;
            batchErrors = 0;
            lastBatchError = String.Empty;
            bool upload = false;
            int pathIndex;
            CommonLogic.Objects.FileDetails remoteDetails = new CommonLogic.Objects.
                FileDetails();
            bool skipped = false; //se true questa va skippata,
            Console.WriteLine(StringLookup.GetString(-588378121));
            try
            {
                // The scanner is built from the source set. Its elementErrors are printed with the
                // container before any connection is made.
                CommonLogic.Components.cleaner scanner =
                    new CommonLogic.Components.cleaner(sourceSet);
                scanner.NextElement += OnNextElement;
                String localPath, remotePath;

                foreach (DoubleString elementError in scanner.elementErrors)
                {
                  Console.WriteLine(StringLookup.GetString(-588378166) + elementError.first + StringLookup.GetString(-588378145) + elementError.second + StringLookup.GetString(-588378194) + container);
                }
                ActiveCloud.connect();
                // The scanner hands out one path per call and returns a fixed end value when it is
                // exhausted, which ends the loop below.
                localPath = scanner.threadlessGetNext();
                ActiveTransfer = new  CommonLogic.Objects.transferDetails();
                CommonLogic.Objects.FileDetails localDetails = new CommonLogic.Objects.FileDetails();
                localDetails.loadFlag = false;
                remotePath = String.Empty;
                pathIndex = -1;
                progressThread.Start();
                ActiveCloud.addContainer(container);
                // The loop also ends when a stop flag clears keepRunning, because no further path
                // is then fetched.
                while (localPath != StringLookup.GetString(-588378856) && keepRunning)
                {
                    // Cleared for every file, so that an error from the previous file is not
                    // counted again.
                    ActiveCloud.consoleError = string.Empty;
                    localDetails = new CommonLogic.Objects.FileDetails();
                    localDetails.loadFlag = false;
                    ActiveTransfer = new CommonLogic.Objects.transferDetails();
                    localDetails.getFileInfoError = string.Empty;

                    // If local info cannot be read, an error line with getFileInfoError is printed
                    // and no counter changes.
                    if (localDetails.getLocalFileInfo(localPath))
                    { //inserito controllo in locale, prima cmq dopo scarto
                        lock (counterLock)
                        {
                            currentFileName = localDetails.fileName;
                        }
                        bool pathResolved = false;

                        Console.WriteLine(FormatProgress(StringLookup.GetString(-588378186), copiedFiles.ToString(),
                            copiedBytes.ToString(), currentFileName, StringLookup.GetString(-588462663)));
                        // In special-copy mode the decision uses only local details with a null
                        // remote side. The remote path is then computed only if the file will be
                        // uploaded, which pathResolved tracks.
                        if (bridge.specialCopy)
                        {
                            if (bridge.ShouldWrite(localDetails, null))
                            {
                                upload = true;
                                skipped = false;
                            }
                            else
                            {
                                skipped = true;
                                upload = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // A remote path is generated only when the local path contains the
                                // current scan element. Otherwise the scan element becomes the
                                // file's parent folder, and the file is logged and skipped without
                                // being counted. For example, C:\data\a\b.txt with the element
                                // D:\x gives -1, and the element becomes C:\data\a.
                                pathIndex = localPath.IndexOf(scanner.currentScanningElement);
                            }
                            catch (Exception indexError)
                            {
                                localPath = scanner.threadlessGetNext();
                                Logger.error(StringLookup.GetString(-588378234) + indexError.Message);
                                continue;
                            }
                            if (pathIndex != -1)
                                remotePath = ActiveCloud.generateRemotePath(container, localPath, scanner.currentScanningElement);
                            else
                            {
                                scanner.currentScanningElement = System.IO.Directory.GetParent(localPath).FullName;
                                Logger.error(StringLookup.GetString(-588378515) + localPath + StringLookup.GetString(-588378587) + scanner.currentScanningElement);
                                localPath = scanner.threadlessGetNext();
                                continue;
                            }
                            pathResolved = true;
                            try
                            {
                                // An existing remote file is compared through ShouldWrite, and a
                                // missing one is always uploaded. An exception in either step
                                // marks the file skipped and sets consoleError, so it is counted
                                // as an error below.
                                if (ActiveCloud.fileExists(remotePath))
                                //scarico info
                                {
                                    remoteDetails = ActiveCloud.getFileInfo(remotePath);
                                    if (bridge.ShouldWrite(localDetails, remoteDetails))
                                    {
                                        upload = true;
                                        skipped = false;
                                    }
                                    else
                                    {
                                        skipped = true;
                                        upload = false;
                                    }
                                }
                                else //non esiste, upload
                                {
                                    upload = true;
                                    skipped = false;
                                }
                            }
                            catch (Exception)
                            {
                                upload = false;
                                skipped = true;
                                ActiveCloud.consoleError = StringLookup.GetString(-588378573);
                            }
                        }

                        if (upload)
                        {
                            // Only the special-copy branch reaches here without a remote path, so
                            // it is resolved now with the same rules as above.
                            if (!pathResolved)
                            {
                                try
                                {
                                    pathIndex = localPath.IndexOf(scanner.currentScanningElement);
                                }
                                catch (Exception indexError)
                                {
                                    localPath = scanner.threadlessGetNext();
                                    Logger.error(StringLookup.GetString(-588378234) + indexError.Message);
                                    continue;
                                }
                                if (pathIndex != -1)
                                    remotePath = ActiveCloud.generateRemotePath(container, localPath, scanner.currentScanningElement);
                                else
                                {
                                    scanner.currentScanningElement = System.IO.Directory.GetParent(localPath).FullName;
                                    localPath = scanner.threadlessGetNext();
                                    Logger.error(StringLookup.GetString(-588378615) + localPath + StringLookup.GetString(-588378587) + scanner.currentScanningElement);
                                    continue;
                                }
                            }

                            // The transfer object carries everything Upload and the progress
                            // thread need; it starts in the queued status.
                            ActiveTransfer.details = localDetails;
                            ActiveTransfer.type = ActiveCloud.getCloudServiceName();
                            ActiveTransfer.cloudIstance = ActiveCloud;
                            ActiveTransfer.fileName = localDetails.fileName;
                            ActiveTransfer.remotePath = remotePath;
                            ActiveTransfer.localPath = localPath;
                            ActiveTransfer.status = transferDetails.currentStatus.queued;
                            ActiveTransfer.statusText = Translator.GetTrad(StringLookup.GetString(-588378431));
                            ActiveTransfer.byteTotal = localDetails.size;
                            ActiveTransfer.timeStart = DateTime.Now;
                            ActiveTransfer.fileLenght = localDetails.fileSize;
                            ActiveTransfer.tranType = transferDetails.transferType.upload;
                            // Built from a looked-up string, the account, the same string again
                            // and the remote path with backslashes turned to forward slashes; for
                            // example, dir\f.txt becomes dir/f.txt.
                            ActiveTransfer.AbsolutePath = StringLookup.GetString(-588468793) + ActiveCloud.getAccount() + StringLookup.GetString(-588468793) +
                              ActiveTransfer.remotePath.Replace('\\', '/');
                            ActiveTransfer.container = container;
                            // Sets the divisor that ReportProgress uses for this file's
                            // percentage.
                            currentFileSize = localDetails.fileSize;

                            try
                            {

                                ActiveCloud.Upload(ActiveTransfer);
                            }
                            catch (System.IO.IOException ioError)
                            {
                                // The low 16 bits of an HRESULT hold the Win32 error code; for
                                // example, 0x80070020 & 0xFFFF gives 32. Codes 32 and 33 are the
                                // Windows sharing and lock violations raised when another process
                                // holds the file.
                                int errorCode = System.Runtime.InteropServices.Marshal.
                                    GetHRForException(ioError);
                                errorCode &= 65535;
                                // VSS
                                if (errorCode == 32 || errorCode == 33)
                                {
                                    // When the bridge allows VSS, the file is copied through a
                                    // shadow copy and uploaded from that copy's path. The first
                                    // attempt passes false; if it throws, a notice is printed and
                                    // the copy is retried with true. usingShadowCopy silences
                                    // progress output while the copy runs.
                                    if (bridge.ShouldVSS(ActiveTransfer.details))
                                    {
                                        try
                                        {
                                            usingShadowCopy = true;
                                            try
                                            {
                                                ActiveTransfer.localPath = shadowCopy.CopyFileWithShadow(localPath, false, StringLookup.GetString(-588381940));
                                            }
                                            catch
                                            {
                                                Console.WriteLine(StringLookup.GetString(-588378413) + Translator.GetTrad(StringLookup.GetString(-588378463)));
                                                ActiveTransfer.localPath = shadowCopy.CopyFileWithShadow(localPath, true, StringLookup.GetString(-588381940));
                                            }
                                            shadowUsed = true;
                                            usingShadowCopy = false;
                                            ActiveCloud.Upload(ActiveTransfer);
                                        }
                                        catch (System.Exception shadowError)
                                        {
                                            usingShadowCopy = false;
                                            ActiveCloud.consoleError = StringLookup.GetString(-588378800) + Translator.GetTrad(StringLookup.GetString(-588378785)) +
                      StringLookup.GetString(-588381845) + shadowError.Message;
                                        }

                                    }
                                    else
                                    {
                                        // When VSS is not allowed, the bridge's translated
                                        // vssError becomes the console error, so the file is
                                        // counted as an error.
                                        skipped = true;
                                        ActiveCloud.consoleError = Translator.GetTrad(bridge.vssError);
                                    }
                                }
                                else
                                {
                                    // Other IO errors are recorded only while keepRunning is true,
                                    // so they are not reported once a stop has been requested.
                                    if (keepRunning)
                                    {
                                        ActiveCloud.consoleError = Translator.GetTrad(StringLookup.GetString(-588378785)) +
                                       StringLookup.GetString(-588381845) + ioError.Message;
                                        skipped = true;
                                    }
                                } //normale errore
                            }
                            catch (System.Exception uploadError)
                            {
                                // Any other upload exception becomes the console error as is.
                                ActiveCloud.consoleError = uploadError.Message;
                            }
                        }

                        // Each file ends in one of three outcomes. A console error gives an error
                        // line and bumps processedFiles and batchErrors, but only while running. A
                        // skipped file counts only as processed. Everything else prints a success
                        // line and adds to the copied counters.
                        if (ActiveCloud.consoleError != String.Empty)
                        {
                            if (keepRunning)
                            {
                                Console.WriteLine(StringLookup.GetString(-588378840) + localDetails.fullPath +
                                    StringLookup.GetString(-588378194) + ActiveCloud.consoleError);
                                lock (counterLock)
                                {
                                    processedFiles++;
                                }
                                lastBatchError = ActiveCloud.consoleError;
                                batchErrors++;
                            }
                        }
                        else
                        {
                            if (skipped)
                            //admin caso: file cambiato/non cambiato
                            {
                                lock (counterLock)
                                {
                                    processedFiles++;
                                }
                            }
                            else
                            {
                                Console.WriteLine(FormatProgress(StringLookup.GetString(-588378880), copiedFiles.ToString(),
                                    copiedBytes.ToString(), currentFileName, StringLookup.GetString(-588378862)));
                                lock (counterLock)
                                {
                                    processedFiles++;
                                    if (upload)
                                    {
                                        // Bytes and file counts grow only for files actually
                                        // uploaded, inside the same lock as processedFiles.
                                        copiedBytes = copiedBytes + localDetails.fileSize;
                                        batchCopied++;
                                        copiedFiles++;
                                    }
                                }
                            }


                        }
                    }
                    else
                    {
                        Console.WriteLine(StringLookup.GetString(-588378840) + localDetails.fullPath +
                              StringLookup.GetString(-588378194) + localDetails.getFileInfoError);
                    }

                    // After the current file finishes, a requested pause blocks the loop on the
                    // semaphore until CheckFlags releases it on resume or stop.
                    if (ActiveTransfer.pause)
                    {
                        ActiveTransfer.pauseSemaphore.WaitOne();
                        ActiveTransfer.pause = false;
                    }
                  
                    // Once stopped, no next path is fetched; the loop condition then sees
                    // keepRunning false and ends.
                    if (keepRunning)
                    {
                        localPath = scanner.threadlessGetNext();
                    }
                }
            }
            catch (Exception backupError)
            {
                // Any exception escaping the loop stops the progress thread through
                // transferRunning and cleans up any shadow copies before exiting with code 0.
                Console.WriteLine(StringLookup.GetString(-588381536) + backupError.Message);
                transferRunning = false;
                if (shadowUsed)
                    shadowCopy.CleanShadowCopies();

                Thread.Sleep(2000);
                Environment.Exit(0);
                return;
            }

            // Ends the progress thread's loop on its next check.
            transferRunning = false;

            if (shadowUsed)
            {
                Console.WriteLine(StringLookup.GetString(-588378413) + Translator.GetTrad(StringLookup.GetString(-588378655)));
                shadowCopy.CleanShadowCopies();
            }

            // Final summary: processed files, copied files and copied bytes, separated by the same
            // looked-up string used between all fields.
            Console.WriteLine(StringLookup.GetString(-588378681) + processedFiles.ToString() + StringLookup.GetString(-588378194) + copiedFiles.ToString()
                + StringLookup.GetString(-588378194) + copiedBytes.ToString());
            Thread.Sleep(2000);
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs when the scanner moves to the next element and prints one line for the finished
        /// batch. The result is the error marker when the scanner reported an error or any file in
        /// the batch failed. For example, 3 copied and 1 error prints 3 and 1 with the error
        /// marker, then both counters reset to 0.
        /// </summary>
        private static void OnNextElement(CommonLogic.Components.reportNextElement report)
        {
            if (firstReport)
            {
                firstReport = false;
                return;
            }

            String result = StringLookup.GetString(-588463410);
            
            if (report.lastError != String.Empty) 
            {
                result = StringLookup.GetString(-588378658);
            }
            else
            {
                if (lastBatchError != String.Empty)
                {
                    result = StringLookup.GetString(-588378658);
                }
            }

            String element;
            // The last file is preferred; the element name is used when the scanner gave no file.
            if (report.lastFile != String.Empty)
            {
                element = report.lastFile;
            }
            else
            {
                element = report.currentElement;
            }

            Console.WriteLine(StringLookup.GetString(-588378166) + element + StringLookup.GetString(-588378194) + result + StringLookup.GetString(-588378194) + batchCopied.ToString()
            + StringLookup.GetString(-588378194) + batchErrors.ToString() + StringLookup.GetString(-588378194) + currentContainer);
            batchCopied = 0;
            batchErrors = 0;
            lastBatchError = String.Empty;
        }

        /// <summary>
        /// Joins a prefix and five fields, placing the same looked-up string between every field,
        /// so every progress line has the same shape.
        /// </summary>
        private static String FormatProgress(String state, String fileCount, String byteCount, String fileName, String detail)
        {
            return StringLookup.GetString(-588378713) + state + StringLookup.GetString(-588378194) + fileCount + StringLookup.GetString(-588378194) + byteCount + StringLookup.GetString(-588378194) +
                                                  fileName + StringLookup.GetString(-588378194) + detail;
        }

        /// <summary>
        /// Runs on its own thread. It waits 1 second, then once a second prints a paused or a
        /// percentage line and polls the flag files. Polling here catches flags even when no
        /// watcher event arrives.
        /// </summary>
        private static void ReportProgress()
        {
            Thread.Sleep(1000);
            while (transferRunning && keepRunning)
            {
                if (usingShadowCopy)
                {
                    Thread.Sleep(2000);
                    continue;
                }
                if (ActiveTransfer.pause)
                {
                    // The paused line reports processedFiles, not copiedFiles, together with the
                    // bytes done on the current file.
                    Console.WriteLine(FormatProgress(StringLookup.GetString(-588378703), processedFiles.ToString(),
                       copiedBytes.ToString(), currentFileName, ActiveCloud.currentFileByteDone.ToString()));
                }
                else
                {
                    String percentage = string.Empty;
                    if (currentFileSize != 0)
                    {
                        // Integer percentage of the current file; for example, 512 bytes done of
                        // 2048 gives 25.
                        percentage = ((ActiveCloud.currentFileByteDone * 100) /
                         currentFileSize).ToString();
                    }
                    else
                    {
                        percentage = StringLookup.GetString(-588462663);
                    }
                    Console.WriteLine(FormatProgress(StringLookup.GetString(-588378750), copiedFiles.ToString(),
                        copiedBytes.ToString(), currentFileName, percentage));
                }

                lock (watcherLock)
                {
                     CheckFlags();
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs on a watcher thread, so it takes the same lock as the progress thread before
        /// scanning.
        /// </summary>
        private static void OnFlagCreated(object sender, System.IO.FileSystemEventArgs args)
        {
            lock (watcherLock)
            {
                CheckFlags();
            }
        }

        /// <summary>
        /// Scans the flag files and acts in a fixed order. A stop deletes all three flags, aborts
        /// the transfer and clears keepRunning. A pause together with a resume cancels out, and
        /// both are deleted. A pause alone sets pause, which blocks the loop later. A resume alone
        /// releases the semaphore.
        /// </summary>
        private static void CheckFlags()
        {
            bool stopRequested = false;
            bool pauseRequested = false;
            bool resumeRequested;
            resumeRequested = false;

            // GetFiles returns full paths, so each flag is recognized by its ending.
            foreach (String flagFile in System.IO.Directory.GetFiles(
                workFolder, StringLookup.GetString(-588378133)))
            {
                if (flagFile.EndsWith(StringLookup.GetString(-588378310)))
                {
                    stopRequested = true;
                }
                if (flagFile.EndsWith(StringLookup.GetString(-588378358)))
                {
                    resumeRequested = true;
                }
                if (flagFile.EndsWith(StringLookup.GetString(-588378341)))
                {
                    pauseRequested = true;
                }
            }

            if (stopRequested)
            {
                DeleteFlag(StringLookup.GetString(-588378310));
                DeleteFlag(StringLookup.GetString(-588378358));
                DeleteFlag(StringLookup.GetString(-588378341));
                Console.WriteLine(StringLookup.GetString(-588378734));
                ActiveTransfer.aborted = true;
                keepRunning = false;
                // A paused loop is let go so that it can see the stop and end; a resume found in
                // the same scan already releases it below.
                if (ActiveTransfer.pause && !resumeRequested)
                {
                    ActiveTransfer.pauseSemaphore.Release();
                }
            }

            if (pauseRequested)
            {
                // When both are present, both files are deleted and the method returns without
                // setting pause or releasing the semaphore.
                if (resumeRequested)
                {
                    DeleteFlag(StringLookup.GetString(-588378358));
                    DeleteFlag(StringLookup.GetString(-588378341));
                }
                else
                {
                    DeleteFlag(StringLookup.GetString(-588378341));
                    // Only marks the request; the upload loop blocks on the semaphore after the
                    // current file.
                    ActiveTransfer.pause = true;
                }
                return;
            }

            if (resumeRequested)
            {
                DeleteFlag(StringLookup.GetString(-588378358));
                // Wakes the loop waiting at the pause check; the loop then clears pause itself.
                ActiveTransfer.pauseSemaphore.Release();
            }
        }

        private static void DeleteFlag(String flagName)
        {
         
            try
            {
                // The path is workFolder, a looked-up string, then the flag name. File.Delete does
                // not throw for a missing file, and any other exception is ignored, so deleting an
                // absent flag is harmless.
                System.IO.File.Delete(workFolder + StringLookup.GetString(-588460500) + flagName);
            }
            catch (System.Exception)
            {

            }
        }
       
        /// <returns>True if the current process is run as administrator</returns>
        public static bool IsAdministrator()
        {
            try
            {
                // Checks the current Windows identity for the built-in Administrators role; any
                // exception counts as not elevated.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
