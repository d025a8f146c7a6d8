/*
 * Reads and writes rows of tsyscloudconfiguration, the stored cloud connection settings, each
 * keyed by CloudConfigurationId and tied to a scanning server by name. AddConfiguration returns
 * the new row id, and the delete and scan-server update methods take that id to change one row.
 * One more method checks a SQL Server login's role membership and only queries when told the
 * database is SQL Server.
 */
using System.Collections.Generic;
using LS.Models.Cloud;

namespace LS.DAL
{
    public partial class CloudConfigurationRepository
    {
        public void DeleteConfiguration(int cloudConfigurationId)
        {
            DB.ExecuteNonQuery("DELETE FROM tsyscloudconfiguration WHERE CloudConfigurationId = @cloudConfigurationId",
                DB.NewDBParameter("@cloudConfigurationId", cloudConfigurationId));
        }

        public List<CloudConfiguration> GetConfigurations(string serverName = "")
        {
            // A null or empty server name appends no WHERE clause, so every configuration row
            // comes back; the @ScanningServerName parameter is still passed but the SQL does not
            // use it.
            return Utils.DataTableToList<CloudConfiguration>(DB.ExecuteDataset
                (@"SELECT * 
                FROM tsyscloudconfiguration"
                    + (string.IsNullOrEmpty(serverName) ? "" : " WHERE ScanningServerName = @ScanningServerName"),
                DB.NewDBParameter("@ScanningServerName", serverName)));
        }

        /// <summary>
        /// HW/SW scan, add or update a Cloud connection
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public int AddConfiguration(CloudConfiguration configuration)
        {
            int recordId;

            // ExecuteInsert returns the generated id through the out argument. Columns, VALUES
            // placeholders and parameters are matched by name, so a new column needs an entry in
            // all three.
            DB.ExecuteInsert(@"INSERT INTO tsyscloudconfiguration (EnablePushToCloud, ClientKey, InstallKey, ClientName, UserName, RefreshToken, AccessToken, ScanningServerName, 
                UserDomain, FeedbackMessage) VALUES (@enablePushToCloud, @clientKey, @installKey, @clientName, @userName, @refreshToken, @accessToken, @scanningServerName, 
                @userDomain, @feedbackMessage)", out recordId,
                DB.NewDBParameter("@enablePushToCloud", configuration.EnablePushToCloud),
                DB.NewDBParameter("@clientKey", configuration.ClientKey),
                DB.NewDBParameter("@installKey", configuration.InstallKey),
                DB.NewDBParameter("@clientName", configuration.ClientName),
                DB.NewDBParameter("@userName", configuration.UserName),
                DB.NewDBParameter("@refreshToken", configuration.RefreshToken),
                DB.NewDBParameter("@accessToken", configuration.AccessToken),
                DB.NewDBParameter("@scanningServerName", configuration.ScanningServerName),
                DB.NewDBParameter("@userDomain", configuration.UserDomain),
                DB.NewDBParameter("@feedbackMessage", configuration.FeedbackMessage));

            return recordId;
        }

        /// <summary>
        /// Get Username, UserDomain, Refreshtoken and AccessToken from the configuration
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetBasicConfiugrationInfo()
        {
            // No filter is applied, so the table has one row per stored configuration, or no rows
            // when none exist.
            return DB.ExecuteDataset(@"SELECT UserName, UserDomain, RefreshToken, AccessToken FROM tsyscloudconfiguration");
        }

        /// <summary>
        /// Change the scanning server for a specific cloud configuration
        /// </summary>
        /// <param name="cloudConfigurationId"></param>
        /// <param name="serverName"></param>
        public void ChangeConfigurationScanServer(int cloudConfigurationId, string serverName)
        {
            // Only the row with the given id is moved to the new server; its other fields stay as
            // they are.
            DB.ExecuteNonQuery(@"UPDATE tsyscloudconfiguration SET ScanningServerName = @scanningServerName WHERE CloudConfigurationId = @cloudConfigurationId", 
                DB.NewDBParameter("@scanningServerName", serverName),
                DB.NewDBParameter("@cloudConfigurationId", cloudConfigurationId));
        }
        
        /// <summary>
        /// If user was created earlier with both creation or database creation right this proc checks for the database creator right
        /// </summary>
        /// <param name="isSqlServer"> Is GARTATRO DB a sql server db</param>
        /// <returns></returns>
        public bool HasRalvorixuserDbCreatorMsSqlServerRole(bool isSqlServer)
        {
            // The catalog views queried below exist only on SQL Server, so for any other database
            // this returns false without running a query.
            if (!isSqlServer) return false;

            // The joins link each server role to its members, so a row appears only when the login
            // ralvorixuser belongs to the dbcreator role.
            var result = DB.ExecuteDataset(@"SELECT spU.name
                    FROM sys.server_principals AS spR
                        JOIN sys.server_role_members AS srm ON spR.principal_id = srm.role_principal_id
                        JOIN sys.server_principals AS spU ON srm.member_principal_id = spU.principal_id
                    WHERE spU.name = 'ralvorixuser' AND spR.name = 'dbcreator'");
            return result.Rows.Count >= 1;
        }
    }
}
