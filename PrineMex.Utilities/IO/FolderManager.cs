using System.IO;

namespace PrineMex.Utilities.IO
{
    /// <summary>
    /// Makes the local folders the cloud link writes its logs and statistics to.
    /// </summary>
    public static class FolderManager
    {
        /// <summary>
        /// Returns logPath when given, else the folder folderName beside the program, created when missing; an empty
        /// string when it can't be made (the error goes to log).
        /// </summary>
        public static string SafelyCreateFolder(string folderName, Action<string> log, string logPath)
        {
            var folder = string.IsNullOrWhiteSpace(logPath) ? Path.Combine(AppContext.BaseDirectory, folderName) : logPath;
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                    log?.Invoke($"Created folder {folder}");
                }
                return folder;
            }
            catch (Exception ex)
            {
                log?.Invoke($"Could not create folder {folder}: {ex.Message}");
                return string.Empty;
            }
        }
    }
}
