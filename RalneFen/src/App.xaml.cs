/*
 * Handles application startup, shutdown and crash reporting, reading its settings from a
 * machine-wide registry key through GetKeyValue. OnStartup attaches the dispatcher exception
 * handler, exits if another instance is already running, then sets up logging, the UI language and
 * an optional splash screen before overriding WPF defaults. The splash window lives in a static
 * field shared by ShowSplashScreen, CloseSplashScreen and the exception handler. When the Windows
 * session ends, the main view model is asked to close and NLog is shut down.
 */
#region USING

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using System.ComponentModel;
using RalneFen.Utils;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using GarraLia.Common.Utils;
using GarraLia.RemotingSharedLib;
using GarraLia.RemotingSharedLib.Utils;
using GarraLia.Utils.Extensions.Core;
using GarraLiaPro.ViewModel.Models;

#endregion

namespace RalneFen
{
    public partial class App
    {
        private static Splash _splash;
        private static string _productName;

        public static string ProductName
        {
            get
            {
                // Lazily cached, and an empty string counts as unset. Setting it to null or empty
                // makes the next read go back to the registry, falling back to the localized
                // "ProductName" string.
                if (string.IsNullOrEmpty(_productName))
                {
                    _productName = App.GetKeyValue("DisplayName", "ProductName".GetString());
                }

                return _productName;
            }
            set
            {
                _productName = value;
            }
        }

        public static bool IsComputerStartup { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Attached first so that exceptions raised later in startup still reach the handler.
            Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);

            // When CanStart returns false, the process exits with -1 before any logging or UI is
            // set up.
            if (!SingleInstanceApp.CanStart("" + GarroTiaInstance.Name + "" + "D152C453-0E7C-45ad-98D9-263D953C4FBF"))
            {
                Environment.Exit(-1);
            }

            // Exact, case-sensitive match against each argument.
            IsComputerStartup = e.Args.Contains("Startup");

            SetupTrace();

            LanguageHelper.SetLanguage(GetKeyValue("Language", (string)null), false);

            if (MustShowSplashScreen())
            {
                ShowSplashScreen();
            }

            // Runs after SetLanguage, so whatever culture is current at this point becomes the
            // default Language of every element. WPF allows this override only once per type.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
            new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.IetfLanguageTag)));

            // Int32.MaxValue milliseconds (about 24.8 days) keeps tooltips open for as long as the
            // pointer stays.
            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(Int32.MaxValue));

            base.OnStartup(e);
        }

        private static void SetupTrace()
        {
            // Any failure here is swallowed, and startup continues with NLog's existing
            // configuration.
            try
            {
                string dataDirectory = GetKeyValue("DataFolder", "");

                Type classType = typeof(App);

                // For example, "RalneFen.NLog.config" when the namespace is RalneFen.
                string resourceName = classType.Namespace + ".NLog.config";

                using (Stream configStream = classType.Assembly.GetManifestResourceStream(resourceName))
                {
                    using (XmlReader configReader = XmlReader.Create(configStream))
                    {
                        var config = new XmlLoggingConfiguration(configReader, ".");

                        // With the empty default, logDirectory keeps the value from the embedded
                        // config.
                        if (!dataDirectory.IsNullOrEmpty())
                        {
                            config.Variables["logDirectory"] = dataDirectory;
                        }

                        LogManager.Configuration = config;
                        LogManager.ReconfigExistingLoggers();
                    }
                }
            }
            catch { }
        }

        private static bool MustShowSplashScreen()
        {
            try
            {
                // A registry value that is not an int fails the cast, and the catch returns false.
                // A missing value returns 0, so no splash is shown.
                return GetKeyValue("ShowSplashScreen", 0) != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void ShowSplashScreen()
        {
            // The null check only filters out a resource of the wrong type, because FindResource
            // throws when the key is missing.
            ImageSource image = this.FindResource("splash") as ImageSource;
            if (image != null)
            {
                _splash = new Splash();
                _splash.BackgroundImage = image;
                _splash.SubTitle = ProductName;
                // When Images\logo.png is absent from the executable's folder, the splash shows a
                // fixed message instead.
                if (!File.Exists(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), @"Images\logo.png")))
                {
                    _splash.Message = "powered by raltezo";
                }
                _splash.Show();
            }
        }

        public static void CloseSplashScreen()
        {
            if (_splash != null)
            {
                _splash.Close();
                // Clearing the field makes repeated calls harmless.
                _splash = null;
            }
        }

        private static void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Trace.WriteLine(e.Exception.FormatDetails());

            CloseSplashScreen();
            
            // All other exceptions keep Handled false, so normal unhandled-exception processing
            // resumes after the message box closes.
            if (e.Exception is Win32Exception && ((Win32Exception)e.Exception).NativeErrorCode == 0)
            {
                // We can safely ignore this exception
                e.Handled = true;
                return;
            }

            // The message box runs on its own thread, and Join blocks the dispatcher until the
            // user dismisses it.
            Thread t = new Thread(new ThreadStart(delegate { MessageBox.Show(e.Exception.ToString(), ProductName); }));

            t.Start();

            t.Join();
        }

        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            base.OnSessionEnding(e);

            // MainWindow is null if the session ends before the main window exists.
            if (MainWindow != null)
            {
                MainWindowViewModel mwvm = MainWindow.DataContext as MainWindowViewModel;

                if (mwvm != null)
                {
                    mwvm.CloseApp(WindowCloseAction.ShutdownOS);
                }
            }

            LogManager.Shutdown();
        }

        #region HELPERS

        internal static T GetKeyValue<T>(string keyName, T defaultValue)
        {
            // Opened read-only. A missing key or value yields defaultValue. A stored value of a
            // different type than T makes the cast throw, for example a string read with
            // GetKeyValue("ShowSplashScreen", 0).
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GarroTiaInstance.RegistryKeyPath, false))
            {
                if (key == null)
                {
                    return defaultValue;
                }

                return (T)key.GetValue(keyName, defaultValue);
            }
        }

        #endregion
    }
}
