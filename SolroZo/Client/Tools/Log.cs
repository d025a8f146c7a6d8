using System;
using log4net;

namespace Ralvorix.Echo.Client.Tools
{
    /// <summary>
    /// The agent's log (log4net, configured by SolroZo.dll.config); Verbose is log4net's Debug.
    /// </summary>
    public static class Log
    {
        private static readonly ILog Logger = LogManager.GetLogger("SolroZo");

        public static void Verbose(string message) => Logger.Debug(message);
        public static void Info(string message) => Logger.Info(message);
        public static void Warning(string message) => Logger.Warn(message);
        public static void Error(string message) => Logger.Error(message);
        public static void Error(Exception exception) => Logger.Error(exception.Message, exception);
        public static void Error(string message, Exception exception) => Logger.Error(message, exception);
    }
}
