/*
 * Finds a config file under an install path and reads its "Ralvorix" connection string, either to
 * classify the database or to return the string itself. Both paths call GetConfigFilePath first
 * and open the file only if a path came back. An empty install path, or no existing candidate
 * file, gives an empty result. Each config read decrypts a protected connectionStrings section
 * before looking up the entry.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System;

namespace DatabaseDetector
{
    /// <summary>
    /// ToString of these names forms the first part of GetDatabaseType's result.
    /// </summary>
    public enum DatabaseType { Unknown, Compact, LocalDB, SQLServer};

    internal static class DatabaseManager
    {
        internal static string DetectUsedDatabase(string installPath)
        {
            return GetDatabaseType(installPath);
        }

        internal static string DetectDatabaseConnectionstring(string installPath)
        {
            return GetDatabaseConnectionstring(installPath);
        }

        internal static string GetDatabaseType(string installPath, string fileName = null)
        {
            var returnValue = string.Empty;

            var databaseName = string.Empty;

            var configFilePath  = GetConfigFilePath(installPath, fileName);
            if(!string.IsNullOrEmpty(configFilePath))
            {
                // The enum name gets ";" and the database name appended when one was found. For
                // example, Compact with name "app.sdf" gives "Compact;app.sdf", SQL Server gives
                // "SQLServer", and a file without the entry gives "Unknown".
                returnValue = GetDatabaseTypeFromConfig(configFilePath, out databaseName).ToString();

                if(!string.IsNullOrEmpty(databaseName))
                {
                    returnValue += ";" + databaseName;
                }
            }

            return returnValue;
        }

        internal static string GetDatabaseConnectionstring(string installPath, string fileName = null)
        {
            var returnValue = string.Empty;

            var configFilePath = GetConfigFilePath(installPath, fileName);
            if(!string.IsNullOrEmpty(configFilePath))
            {
                returnValue = GetDatabaseConnectionstringFromConfig(configFilePath);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns an empty string, not null, so callers can test the result with IsNullOrEmpty.
        /// </summary>
        internal static string GetConfigFilePath(string installPath, string fileName = null)
        {
            if (string.IsNullOrEmpty(installPath))
                return string.Empty;

            // Candidates are checked in list order and the first existing file wins, so
            // Website\Web.config takes precedence over the Service configs. When fileName is
            // given, the two Service entries are the same path.
            var databaseConfigFilePath = new List<string>()
            {
                Path.Combine(installPath, "Website", fileName ?? "Web.config"),
                Path.Combine(installPath, "Service", fileName ?? "PrineMex.dll.config"),
                Path.Combine(installPath, "Service", fileName ?? "PrineMex.exe.config")
            }.FirstOrDefault(x => File.Exists(x));

            if (databaseConfigFilePath != null)
            {
                return databaseConfigFilePath;
            }

            return string.Empty;
        }

        static DatabaseType GetDatabaseTypeFromConfig(string configFile, out string databaseName)
        {
            var returnValue = DatabaseType.Unknown;

            databaseName = string.Empty;

            var map = new ExeConfigurationFileMap { ExeConfigFilename = configFile };

            var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            var connectionStringsSection = configuration.GetSection("connectionStrings") as ConnectionStringsSection;

            // Decrypts the protected section in the loaded configuration so the entry's connection
            // string can be read as plain text.
            if (connectionStringsSection.SectionInformation.IsProtected)
            {
                connectionStringsSection.SectionInformation.UnprotectSection();
            }

            var connectionsStrings = configuration.ConnectionStrings.ConnectionStrings["Ralvorix"];

            if (connectionsStrings != null)
            {
                // Both values are lowercased, so any name captured below is lowercase too.
                var connectionString = connectionsStrings.ConnectionString.ToLowerInvariant();
                var providerType = connectionsStrings.ProviderName.ToLowerInvariant();

                // Order matters: the SQL Server Compact provider is checked first, then a
                // (localdb) server in the connection string whatever the provider, then the
                // SqlClient provider. Any other provider leaves the result as Unknown.
                if (providerType.Equals("system.data.sqlserverce.4.0", StringComparison.CurrentCultureIgnoreCase))
                {
                    returnValue = DatabaseType.Compact;
                    // The name group comes from the first regex match; with no match, Value is
                    // empty and GetDatabaseType adds no suffix.
                    databaseName = Regex.Match(connectionString, @"DataDirectory|\\(?<name>[^;]+?)(?=;)").Groups["name"].Value;
                }
                else if (connectionString.ToLower().Contains("(localdb)"))
                {
                    returnValue = DatabaseType.LocalDB;
                }
                else if (providerType.Equals("system.data.sqlclient", StringComparison.CurrentCultureIgnoreCase))
                {
                    returnValue = DatabaseType.SQLServer;
                }
            }

            return returnValue;
        }

        static string GetDatabaseConnectionstringFromConfig(string configFile)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = configFile };

            var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            var connectionStringsSection = configuration.GetSection("connectionStrings") as ConnectionStringsSection;

            // The return below relies on ToString of the connection string settings yielding the
            // connection string itself.
            if (connectionStringsSection.SectionInformation.IsProtected)
            {
                connectionStringsSection.SectionInformation.UnprotectSection();
            }

            // Throws when there is no "Ralvorix" entry; the public wrapper then returns 1.
            return configuration.ConnectionStrings.ConnectionStrings["Ralvorix"].ToString();
        }
    }
}
