/*
 * Serves as the service entry object. The constructor configures log4net from a Log4Net.config
 * file next to the executing assembly and initializes the logger. Start hooks logging of unhandled
 * exceptions, builds the DI container when no start object is held, and starts the sweeper. Stop
 * stops the sweeper, disposes the container and clears the start object, so a later Start builds
 * everything again.
 */
using System;
using System.IO;
using System.Reflection;
using Log4NetConfigurator = log4net.Config.XmlConfigurator;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Interfaces;
using PrineMex.Utilities.Exceptions;

namespace PrineMex
{
    public class PrineMex : IPrineMex
    {
        private IServiceStart _programStart;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public PrineMex()
        {
            //Initializes logging
            Log4NetConfigurator.Configure(new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Log4Net.config")));
            log.Info("Logging initialized");

            //Initializes log writer
            global::PrineMex.Logging.Logger.Initialize();
            
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            log.Error("Unhandled exception", (Exception)e.ExceptionObject);
        }

        public void Start()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // The container is built only on the first Start, or after Stop has cleared the start
            // object.
            if (_programStart == null)
            {
                try
                {                    
                    DiContainer.Initialize();
                    _programStart = DiContainer.GetInstance<IServiceStart>();
                }
                catch (Exception ex)
                {
                    log.Error("Error: " + ex.Message);
                    // This rethrows with the innermost exception's message so the root cause
                    // reaches the caller. The caught exception is not attached as the inner
                    // exception.
                    throw new Exception("Error: " + ex.GetInnermostException().Message);
                }
            }

            try
            {
                _programStart.StartSweeper();
            }
            catch (Exception ex)
            {
                log.Error("Error: " + ex.Message);
                // A sweeper start failure is logged and rethrown unchanged, keeping its stack
                // trace.
                throw;
            }
        }

        public void Stop()
        {
            _programStart?.StopSweeper();
            DiContainer.Dispose();
            // Clearing the reference makes the next Start rebuild the container that was just
            // disposed.
            _programStart = null;
        }
    }
}
