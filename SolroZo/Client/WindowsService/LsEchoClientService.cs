using System;
using System.Diagnostics;
using System.ServiceProcess;
using Ralvorix.Echo.Client.Tools;
using log4net;

namespace Ralvorix.Echo.Client.WindowsService
{
    internal class LsEchoClientService : ServiceBase
    {
        private static readonly ILog Logger = LogManager.GetLogger("LsEchoClientService");
        private ServiceStart _serviceStart;

        /// <summary>
        /// The ServiceStart task is only created here; it is started in OnStart.
        /// </summary>
        public LsEchoClientService()
        {
            // This call is required by the Windows Service Designer.
            InitializeComponent();
            _serviceStart = new ServiceStart();
        }

        // The main entry point for the process
        [MTAThread]
        public static void Main()
        {
            Logger.Info("Starting SolroZo");

            // Outside the Service Control Manager (a console; Linux and Mac have none, and there .NET's
            // ServiceBase can't be made) the scan task runs as OnStart starts it until Enter, then stops as
            // OnStop stops it.
            if (Environment.UserInteractive || !OperatingSystem.IsWindows())
            {
                var serviceStart = new ServiceStart();
                Log.Info("=== Started in console mode; press Enter to stop ===");
                AppDomain.CurrentDomain.UnhandledException += HandleAll;
                serviceStart.Start();
                Console.ReadLine();
                serviceStart.Stop();
                Log.Info("=== Service Stopped ===");
                return;
            }

            try
            {
                // Run blocks until the service stops. An exception is logged and then rethrown, so
                // the process still fails.
                Run(new LsEchoClientService());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Logs exceptions that no other handler catches; it is attached in OnStart.
        /// </summary>
        private static void HandleAll(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error((Exception) e.ExceptionObject);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        // The Windows Service Designer requires the following method.
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ServiceName = "SolroZo";
        }

        /// <summary>
        /// Set things in motion so your service can do its work.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Log.Info("=== Service started ===");
            // The handler is attached before the scan task starts, so unhandled exceptions from
            // then on are logged.
            AppDomain.CurrentDomain.UnhandledException += HandleAll;
            _serviceStart.Start();
        }

        /// <summary>
        /// Stop this service.
        /// </summary>
        protected override void OnStop()
        {
            Log.Verbose("Stopping service...");
            _serviceStart.Stop();
            Log.Info("=== Service Stopped ===");
        }
    }
}
