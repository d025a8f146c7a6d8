using System;
using PrineMex.Logging;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// The shell scanners' log sink over the product's Logger: a section named by a LogSection member goes to that
    /// section, any other to the LinuxScanning section.
    /// </summary>
    public class ScanLogger : IScanLogging
    {
        public void LogToFile(Exception exception, string section = null) =>
            Logger.LogSection(Section(section), LogLevel.Error, exception);

        public void LogToFile(IAsset asset, Exception e, string message) =>
            Logger.LogSection(PrineMex.Logging.LogSection.LinuxScanning, LogLevel.Error, e, Describe(asset, message));

        public void LogDebug(string sectionName, IAsset asset, string message) =>
            Logger.LogSection(Section(sectionName), LogLevel.Debug, Describe(asset, message));

        public void LogSection(string sectionName, string message) =>
            Logger.LogSection(Section(sectionName), LogLevel.Info, message);

        public void LogSection(string sectionName, IAsset asset, Exception ex) =>
            Logger.LogSection(Section(sectionName), LogLevel.Error, ex, Describe(asset, ex.Message));

        public void DBG(IAsset asset, string message) => Logger.DBG(Describe(asset, message));

        public void DBG(IAsset asset, Exception ex, string message) => Logger.DBG(ex, Describe(asset, message));

        private static PrineMex.Logging.LogSection Section(string name) =>
            Enum.TryParse(name, out PrineMex.Logging.LogSection section) ? section : PrineMex.Logging.LogSection.LinuxScanning;

        private static string Describe(IAsset asset, string message) => asset == null ? message : asset.IpAddress + ": " + message;
    }
}
