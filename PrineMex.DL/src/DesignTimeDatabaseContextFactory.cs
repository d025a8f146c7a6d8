/*
 * Lets Entity Framework design-time tooling build a DatabaseContext by creating one directly over
 * a fixed SQL Server connection.
 */
using PrineMex.DL;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace PrineMex.DL
{
    public class DesignTimeDatabaseContextFactory : IDesignTimeDbContextFactory<DatabaseContext>
    {

        /// <summary>
        /// Empty constructor used by entity framework
        /// </summary>
        public DesignTimeDatabaseContextFactory()
        {
        }

        public DatabaseContext CreateDbContext(string[] args)
        {
            // The args array is never read, so every design-time context targets the server and
            // database named in this connection string.
            return new DatabaseContext(new SqlConnection("Server=db-server.example,60069; Database=Autoupdater; User Id=app_user; Password=<password>;TrustServerCertificate=true"));
        }

    }
}
