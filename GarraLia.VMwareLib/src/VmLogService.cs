/*
 * Adapts an NLog logger to the ILogService interface. Info and Warn hand the format and arguments
 * to the logger, while Error builds its message with string.Format before logging it together with
 * the exception.
 */
using NLog;
using GarraLia.RemotingSharedLib;

namespace GarraLia.VMwareLib
{
    public class VmLogService : ILogService
    {
        private readonly ILogger _logger;

        public VmLogService(ILogger logger)
        {
            _logger = logger;
        }

        public void Info(string format, params object[] parameters)
        {
            // With no arguments the text is passed alone rather than with an empty argument array.
            if (parameters.Length == 0)
            {
                _logger.Info(format);
            }
            else
            {
                _logger.Info(format, parameters);
            }
        }

        public void Warn(string format, params object[] parameters)
        {
            if (parameters.Length == 0)
            {
                _logger.Warn(format);
            }
            else
            {
                _logger.Warn(format, parameters);
            }
        }

        public void Error(System.Exception ex, string format, params object[] parameters)
        {
            if (parameters.Length != 0)
            {
                // Formatting happens here, so a placeholder without a matching argument throws
                // FormatException before anything is logged.
                _logger.Error(ex, string.Format(format, parameters));

            }
            else
            {
                _logger.Error(ex, format);
            }
        }
    }
}
