using System.Text.RegularExpressions;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Rewrites SQL CE connection strings to fixed values.
    /// </summary>
    public static class ConnectionStringCleaner
    {
        //// |DataDirectory| means different things depending on the context. We set what it should be
        public static string SqlCeCleanUp(string connectionString)
        {
            var originalConnectionString = connectionString;
            // Points the data directory at a fixed relative folder.
            originalConnectionString = originalConnectionString.Replace("|DataDirectory|", @"..\SQLDATA");
            //// So we replace the currently set maximum size with 4091 if it isnt already 4091
            originalConnectionString = Regex.Replace(originalConnectionString, @"Max Database Size\s*=\s*\d*\s*;", @"Max Database Size=4091;", RegexOptions.IgnoreCase);
            //// So we replace the currently set temp file maximum size with 4091 if it isnt already 4091
            originalConnectionString = Regex.Replace(originalConnectionString, @"temp file max size\s*=\s*\d*\s*;", @"temp file max size=4091;", RegexOptions.IgnoreCase);

            return originalConnectionString;
        }
    }
}
