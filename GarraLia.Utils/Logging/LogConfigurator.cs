using NLog;
using NLog.Config;
using NLog.Targets;

namespace GarraLia.Utils.Logging
{
    /// <summary>
    /// Sends the log of a command-line tool to its console.
    /// </summary>
    public static class LogConfigurator
    {
        public static void ToConsole()
        {
            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Info, LogLevel.Fatal, new ConsoleTarget("console") { Layout = "${message}" });
            LogManager.Configuration = config;
        }
    }
}
