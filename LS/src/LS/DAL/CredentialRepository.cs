using System;
using LS.Enums;

namespace LS.DAL
{
    /// <summary>
    /// Credential rows live in tsyscredentials, and CredID is the key used by delete and the name
    /// checks.
    /// </summary>
    public class CredentialRepository
    {
        /// <param name="credentialName"> Name of the credential</param>
        /// <param name="username">username for the credential</param>
        /// <param name="password">password for the credential</param>
        /// <param name="isGlobal">Is there an other credential for this same credential type</param>
        /// <param name="credentialType">Credential type</param>
        /// <param name="blank"></param>
        /// <param name="keyHash">Key to use for password encryption</param>
        /// <param name="intuneAppId">Mobile device credential application Id</param>
        /// <returns>Newly created credential id</returns>
        public int AddCredential(
            string credentialName,
            string username,
            string password,
            bool isGlobal,
            CredentialType credentialType,
            bool blank,
            int? keyHash,
            string intuneAppId = null)
        {
            // The password is stored as given. Any encryption has to happen before this call, and
            // KeyHash records the key used.
            const string sql =
                @"INSERT INTO tsyscredentials(Credname, Username, Blank, Password, GlobalKey, CredType, KeyHash, IntuneApplicationID) 
                    VALUES(@Credname, @Username, @Blank, @Password, @GlobalKey, @CredType, @KeyHash, @IntuneApplicationID)";

            DB.ExecuteInsert(
                sql,
                out var credId,
                DB.NewDBParameter("@Credname", credentialName),
                DB.NewDBParameter("@Username", username),
                DB.NewDBParameter("@Password", password),
                DB.NewDBParameter("@GlobalKey", isGlobal),
                DB.NewDBParameter("@CredType", (int)credentialType),
                DB.NewDBParameter("@Blank", blank),
                DB.NewDBParameter("@KeyHash", !keyHash.HasValue ? DBNull.Value : keyHash),
                DB.NewDBParameter("@IntuneApplicationID", string.IsNullOrWhiteSpace(intuneAppId) ? DBNull.Value : intuneAppId));

            return credId;
        }

        /// <summary>
        /// Delete a credential
        /// </summary>
        /// <param name="credentialId">The credential id to delete</param>
        public void DeleteCredential(int credentialId)
        {
            const string sql = "DELETE FROM tsyscredentials WHERE CredID=@CredID";

            DB.ExecuteNonQuery(sql,
                DB.NewDBParameter("@CredID", credentialId));
        }

        /// <summary>
        /// Update global credential
        /// </summary>
        public void UpdateGlobalCredential(string username, string password, CredentialType credentialType,
            int? keyHash, string intuneAppId = null, string azureAppId = null)
        {
            // Updates every global row of the given type at once, so if several exist they all get
            // the same values. Blank Intune or Azure app ids are written as NULL and overwrite any
            // earlier value.
            const string sql =
                @"UPDATE TsysCredentials SET Username=@username, Password=@password, KeyHash = @hash, IntuneApplicationID = @IntuneApplicationID, 
                AzureApplicationID = @AzureApplicationID WHERE GlobalKey = 1 AND Credtype = @credentialType";

            DB.ExecuteNonQuery(sql,
                DB.NewDBParameter("@username", username),
                DB.NewDBParameter("@password", password),
                DB.NewDBParameter("@hash", !keyHash.HasValue ? DBNull.Value : keyHash),
                DB.NewDBParameter("@credentialType", (int)credentialType),
                DB.NewDBParameter("@IntuneApplicationID", string.IsNullOrWhiteSpace(intuneAppId) ? DBNull.Value : intuneAppId),
                DB.NewDBParameter("@AzureApplicationID", string.IsNullOrWhiteSpace(azureAppId) ? DBNull.Value : azureAppId)
                );
        }

        /// <summary>
        /// Check if credential exists
        /// </summary>
        /// <param name="credname">Credential name</param>
        /// <returns>true if exists</returns>
        public bool CredentialExists(string credname)
        {
            const string sql = "SELECT CredID FROM tsyscredentials WHERE Credname = @Credname";
            // The match follows the database collation, which may ignore case, and any number of
            // matches counts as existing.
            return DB.ExecuteDataset(sql, DB.NewDBParameter("@Credname", credname)).Rows.Count > 0;
        }

        /// <summary>
        /// Check if credential exists
        /// </summary>
        /// <param name="credname">Credential name</param>
        /// <param name="credid"></param>
        /// <returns>true if exists</returns>
        public bool CredentialExists(string credname, int credid)
        {
            // Leaves out the credential itself, so renaming a credential to its current name is
            // not reported as a clash.
            const string sql = "SELECT CredID FROM tsyscredentials WHERE Credname = @Credname AND CredID <> @CredID";
            return DB.ExecuteDataset(sql, DB.NewDBParameter("@Credname", credname), DB.NewDBParameter("@CredID", credid)).Rows.Count > 0;
        }
    }
}
