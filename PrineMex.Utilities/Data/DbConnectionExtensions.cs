using System.Data;
using System.Data.Common;

namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// IDB.NewDbConnection in the form the cloud link calls it: a connection whose
    /// application name tells the module and the caller.
    /// </summary>
    public static class DbConnectionExtensions
    {
        public static IDbConnection NewDbConnection(this IDB db, string connectionString, string applicationName, ApplicationExecution module, string caller, string extra)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            builder["Application Name"] = $"{applicationName} {module} {caller}";
            return db.NewDbConnection(builder.ConnectionString);
        }
    }
}
