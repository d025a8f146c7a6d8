using System;
using System.IO;

/// <summary>
/// Which database the installation uses, read the way the installer reads it (DatabaseDetector): the tool sits in
/// Ralvorix\Tools, so the installation is the folder above the exe unless RALVORIX_INSTALLPATH names another.
/// Compact means SQL Server Compact; LocalDB and SQLServer both mean SQL Server.
/// </summary>
internal static class AppFlags
{
    public static string InstallPath => Environment.GetEnvironmentVariable("RALVORIX_INSTALLPATH")
        ?? Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, '\\'));

    public static bool IsSqlServer
    {
        get
        {
            string details;
            DatabaseDetector.DatabaseDetector.GetDatabaseDetails(InstallPath, out details);
            return details == null || !details.StartsWith("Compact");
        }
    }

    public static bool UseSqlServer => IsSqlServer;
}

internal static class SqlServerConfig
{
    public static string ConnectionString
    {
        get
        {
            string connectionString;
            if (DatabaseDetector.DatabaseDetector.GetDatabaseConnectionstring(AppFlags.InstallPath, out connectionString) != 0)
                throw new InvalidOperationException(connectionString);
            return connectionString;
        }
    }

}

/// <summary>SQL Server Compact keeps the path as |DataDirectory|, which is the installation's Website\App_Data.</summary>
internal static class SqlCeConfig
{
    public static string ConnectionString => SqlServerConfig.ConnectionString.Replace("|DataDirectory|", Path.Combine(AppFlags.InstallPath, "Website", "App_Data") + Path.DirectorySeparatorChar);
}
