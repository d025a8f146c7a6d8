/*
 * Replaces the scan configuration's connection string with one read from a config file in a
 * Configuration folder beside the executing assembly, and leaves it unchanged when that file is
 * absent.
 */
using System.Configuration;
using System.Reflection;
using log4net;
using IO = System.IO;

namespace PrineMex.BL.Helper
{
    public static class CustomConnection
    {
        public static void CheckCustomConnectionString(IScanConfig scanConfig)
        {
            var configPath = IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Configuration\ScanAgent.exe.Config";
            if (IO.File.Exists(configPath))
            {
                var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
                // The connection strings indexer returns null for a missing name, so a file
                // without this entry throws NullReferenceException here.
                scanConfig.ConnectionString = configuration.ConnectionStrings.ConnectionStrings["LsScanner.Properties.Settings.cmdbConnectionString"].ConnectionString;
            }
        }
    }
}
