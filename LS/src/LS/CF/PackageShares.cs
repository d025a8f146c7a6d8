using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The package share dialogs of the deployment security options: "editshare" edits the default
    /// share in tsysConfig, "editsharelocation" the share of one IP range location. A GET fills the
    /// dialog's form; its post saves it and answers with the saved share, username and whether the
    /// stored password is encoded with the current key.
    /// </summary>
    public static class PackageShares
    {
        /// <summary>
        /// The dialogs show a stored password as this mask; posted back unchanged, the stored
        /// password is kept.
        /// </summary>
        private const string PasswordMask = "*****";

        public static void Load(out DataRow packageShare, out bool passwordEmpty, out DataRow currentIPLocation)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string action = (context.Request["action"] ?? "").ToLowerInvariant();

            packageShare = new ConfigController().GetConfig("DefaultPackageShare", "DefaultShareUsername", "DefaultSharePassword", "DefaultShareKeyHash").Rows[0];
            currentIPLocation = null;
            passwordEmpty = packageShare["DefaultSharePassword"].ToString() == "";

            if (action == "editsharelocation")
            {
                currentIPLocation = GetLocation(context.Request["locationId"]);
                passwordEmpty = currentIPLocation["SharePassword"].ToString() == "";
            }

            if (!page.IsPostBack)
                return;

            JsReturnObject ret = new JsReturnObject();
            try
            {
                if (action == "editshare")
                {
                    ret.AddedRows.Add(SaveShare(context, "share", "name", "password", packageShare["DefaultSharePassword"], packageShare["DefaultShareKeyHash"],
                        "UPDATE tsysConfig SET DefaultPackageShare = @share, DefaultShareUsername = @username, DefaultSharePassword = @password, DefaultShareKeyHash = @hash"));
                    UpdateController.Update(LS.Enums.UpdateItem.TsysConfig);
                }
                else if (action == "editsharelocation")
                {
                    string[] saved = SaveShare(context, "sharePackage", "shareUsername", "sharePassword", currentIPLocation["SharePassword"], currentIPLocation["ShareKeyHash"],
                        "UPDATE tsysIPLocations SET PackageShare = @share, ShareUsername = @username, SharePassword = @password, ShareKeyHash = @hash WHERE LocationID = @id",
                        DB.NewDBParameter("@id", currentIPLocation["LocationID"]));
                    ret.AddedRows.Add(new[] { saved[0], saved[1], saved[2], currentIPLocation["LocationID"].ToString() });
                }
            }
            catch (Exception ex)
            {
                ret.Error = true;
                ret.Emsg = ex.Message;
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
            }

            page.Response.Write(ret.GetJson());
        }

        private static DataRow GetLocation(string locationId)
        {
            DataTable location = DB.ExecuteDataset("SELECT LocationID, PackageShare, ShareUsername, SharePassword, ShareKeyHash FROM tsysIPLocations WHERE LocationID = @p1",
                DB.NewDBParameter("@p1", int.Parse(locationId)));
            if (location.Rows.Count == 0)
                throw new CustomException("This IP range location does not exist.", string.Empty);
            return location.Rows[0];
        }

        /// <summary>
        /// Stores the posted share, username and password with the given update and returns the
        /// share and username (HTML-encoded for the table) and the key flag.
        /// </summary>
        private static string[] SaveShare(HttpContext context, string shareField, string usernameField, string passwordField, object storedPassword, object storedKeyHash, string update, params IDbDataParameter[] keys)
        {
            string share = context.Request[shareField].Trim();
            string username = context.Request[usernameField].Trim();
            object keyHash;
            string password = EncodePassword(context, context.Request[passwordField], storedPassword, storedKeyHash, out keyHash);

            List<IDbDataParameter> parameters = new List<IDbDataParameter>
            {
                DB.NewDBParameter("@share", share), DB.NewDBParameter("@username", username),
                DB.NewDBParameter("@password", password), DB.NewDBParameter("@hash", keyHash)
            };
            parameters.AddRange(keys);
            DB.ExecuteNonQuery(update, parameters.ToArray());

            return new[] { HttpUtility.HtmlEncode(share), HttpUtility.HtmlEncode(username), HashMatches(context, password, keyHash) };
        }

        /// <summary>
        /// The mask keeps the stored password and its key hash; any other value is encoded with the
        /// current credential key.
        /// </summary>
        private static string EncodePassword(HttpContext context, string posted, object storedPassword, object storedKeyHash, out object keyHash)
        {
            if (posted == PasswordMask)
            {
                keyHash = storedKeyHash;
                return storedPassword.ToString();
            }

            CredentialEncryption encryption = (CredentialEncryption)context.Application["CredentialEncryption"];
            keyHash = encryption.credentialEncryptionHash ?? (object)DBNull.Value;
            return encryption.CredentialEncryptionAlgorithm.EncodePassword(posted ?? "");
        }

        /// <summary>
        /// "1" when no password is stored or it is encoded with the current key, as the share
        /// tables mark it; else "0".
        /// </summary>
        private static string HashMatches(HttpContext context, string password, object keyHash)
        {
            return password == "" || keyHash.ToString() == ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash.ToString() ? "1" : "0";
        }
    }
}
