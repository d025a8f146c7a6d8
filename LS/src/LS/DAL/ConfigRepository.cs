using System;
using System.Data;

namespace LS.DAL
{
    public class ConfigRepository
    {
        /// <summary>
        /// Get all data of the configuration table
        /// </summary>
        /// <returns></returns>
        public DataTable GetConfig(params string[] fields)
        {
            // Field names are joined straight into the SQL text, so callers must pass only real
            // column names. No fields or null selects all columns.
            string selectFields = fields == null || fields.Length == 0 ? "*" : string.Join(", ", fields);
            return DB.ExecuteDataset("SELECT " + selectFields + " FROM tsysConfig");
        }

        /// <summary>
        /// Get the Configured license key 
        /// </summary>
        /// <returns></returns>
        public string GetLicenseKey()
        {
            // ToString on a null scalar throws NullReferenceException when tsysconfig has no rows.
            return DB.ExecuteScalar("select licensekey from tsysconfig").ToString();
        }

        /// <summary>
        /// Hide or show the cloud tab based on the if there's a valid cloud connection
        /// </summary>
        /// <param name="hide"></param>
        internal void SetHideCloudTab(bool hide)
        {
            // No WHERE clause: sets the flag on every row of tsysConfig.
            DB.ExecuteNonQuery("UPDATE tsysConfig SET HideCloudTab = @hideCloudTab", DB.NewDBParameter("@hideCloudTab", hide ? 1 : 0));
        }

        internal void UpdateConfigItem(string parameter, object value)
        {
            if (string.IsNullOrEmpty(parameter))
                return;

            // The column name can't be a parameter, so it is bracket-quoted, with "]" doubled to
            // "]]" to keep it inside one identifier. A null value is stored as DBNull.
            DB.ExecuteNonQuery($"UPDATE tsysConfig SET [{parameter.Replace("]", "]]")}] = @value", DB.NewDBParameter("@value", value ?? DBNull.Value));
        }
    }
}
