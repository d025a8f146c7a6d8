namespace Ralvorix.Scanning
{
    /// <summary>
    /// Log sink of the shell scanners; sections are passed by name (a LogSection member name).
    /// </summary>
    public interface IScanLogging
    {
        void LogToFile(Exception exception, string section = null);

        void LogToFile(IAsset asset, Exception e, string message);

        void LogDebug(string sectionName, IAsset asset, string message);

        void LogSection(string sectionName, string message);

        void LogSection(string sectionName, IAsset asset, Exception ex);

        void DBG(IAsset asset, string message);

        void DBG(IAsset asset, Exception ex, string message);
    }
}
