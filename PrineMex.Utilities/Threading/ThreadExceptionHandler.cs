/*
 * Writes an unhandled exception to the log file, tagged "UNHANDLED". The method signature matches
 * UnhandledExceptionEventHandler.
 */
using PrineMex.Utilities.Logging;
using System;

namespace PrineMex.Utilities.Threading
{
    public class ThreadExceptionHandler
    {
        #region Methode

        public void ApplicationThreadException(object sender, UnhandledExceptionEventArgs e)
        {
            Logging.Logging.LogToFile((Exception)e.ExceptionObject, "UNHANDLED");
        }

        #endregion Methode
    }
}
