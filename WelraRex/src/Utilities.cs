using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelraRex
{
    /// <summary>Helpers of LocalDbManager: the password-free form of what it logs, and the product's connection string.</summary>
    internal static class Utilities
    {
        private static readonly Regex Password = new Regex(@"(password\s*=\s*)('([^']|'')*'|[^;]*)", RegexOptions.IgnoreCase);

        /// <summary>Masks the value of every Password= (connection string) or PASSWORD='...' (CREATE LOGIN) in the text.</summary>
        public static string HidePassword(string text)
        {
            return text == null ? null : Password.Replace(text, "$1*****");
        }

        /// <summary>
        /// Points a connection string at the LocalDB instance named by the LocalDbInstance setting (a connection string
        /// giving its Data Source, and the sign-in that stands for the Windows account where the string uses Integrated
        /// Security). Without the setting the string is left as it is, for (localdb)\Ralvorix.
        /// </summary>
        public static string AtInstance(string connectionString)
        {
            string instance = ConfigurationManager.AppSettings["LocalDbInstance"];
            if (string.IsNullOrEmpty(instance))
                return connectionString;
            SqlConnectionStringBuilder target = new SqlConnectionStringBuilder(instance);
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString) { DataSource = target.DataSource };
            if (builder.IntegratedSecurity && !string.IsNullOrEmpty(target.UserID))
            {
                builder.IntegratedSecurity = false;
                builder.UserID = target.UserID;
                builder.Password = target.Password;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// The "Ralvorix" connection string of the first .config file in the product's Data folder that has one;
        /// null when the folder or the entry is missing.
        /// </summary>
        public static string GetRalvorixConnectionStringFromConfig(string dataPath)
        {
            if (!Directory.Exists(dataPath))
                return null;
            foreach (string file in Directory.GetFiles(dataPath, "*.config").OrderBy(f => f))
            {
                Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
                ConnectionStringSettings settings = configuration.ConnectionStrings.ConnectionStrings["Ralvorix"];
                if (settings != null)
                    return settings.ConnectionString;
            }
            return null;
        }
    }
}
