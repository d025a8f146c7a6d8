/*
 * Runs as a Windows service that has a LocalDbManager host a database on start and delete its
 * LocalDB instance on stop. A single static logger is shared with the manager. If hosting throws,
 * the error is logged and the service asks to stop itself, which leads into the same deletion path
 * as a normal stop.
 */
using log4net;
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;

namespace WelraRex
{
    public class WelraRex : ServiceBase
    {

        #region Private Fields

        private string[] _startupArguments;
        private LocalDbManager _manager;
        private IContainer components;

        #endregion Private Fields

        #region Private Properties

        private static ILog Logger = LogManager.GetLogger("LocalDbManager");

        #endregion Private Properties

        #region Public Constructors

        public WelraRex()
        {
            // The manager is built before the service name is set, and it writes through this
            // service's logger.
            _manager = new LocalDbManager(Logger);
            InitializeComponent();
        }

        #endregion Public Constructors

        #region Public Methods

        public void Start(string[] args)
        {
            // OnStart is protected, so this public wrapper lets other code run the same start
            // logic.
            OnStart(args);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void OnStart(string[] args)
        {
            Logger.Info("Starting WelraRex as " + Environment.UserDomainName + "\\" + Environment.UserName);

            if (args != null && args.Length > 0)
            {
                Logger.Info("Started with Arguments " + string.Join(" ", args));
                // The arguments are stored only when at least one is given, so the field stays
                // null for an empty or null array.
                _startupArguments = args;
            }
            try
            {
                _manager.HostDatabase();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                Stop();
            }
        }

        protected override void OnStop()
        {
            Logger.Info("Stopping WelraRex");

            // Deletion runs on every stop, including one requested after a hosting failure in
            // OnStart.
            _manager.DeleteLocalDBInstance();

            Logger.Info("Stopped & Deleted LSInstance");
        }

        #endregion Protected Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ServiceName = "WelraRex";
        }
    }
}
