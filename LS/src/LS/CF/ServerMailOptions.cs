using System;
using System.Data;
using System.Web;
using LS.Models.ViewModels;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>Code for configuration/Emailalerts/ServerMailOptions.aspx: a scan server's mail configuration
    /// (tsysMailConfig, whose row the e-mail alerts page makes for each server) and the actions its scripts post.</summary>
    public static class ServerMailOptions
    {
        public static ServerMailOptionsViewModel Load(string servername)
        {
            DataTable config = DB.ExecuteDataset("SELECT * FROM tsysMailConfig WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
            var model = new ServerMailOptionsViewModel
            {
                ScanServer = servername,
                MailConfig = config.Rows.Count > 0 ? config.Rows[0] : null,
                SeveralServers = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(Servername) FROM tsysASServers")) > 1
            };
            if (model.MailConfig != null)
            {
                model.AlertReports = model.MailConfig["SendAlertReports"] as bool? ?? false;
                model.EventAlerts = model.MailConfig["SendEventAlerts"] as bool? ?? false;
            }
            return model;
        }

        /// <summary>Runs the posted action; false when the request names none of them.</summary>
        public static bool RunAction(HttpContext context)
        {
            HttpRequest request = context.Request;
            switch (request["action"])
            {
                case "savemailconfig":
                    context.Response.Write(SaveMailConfig(context).GetJson());
                    return true;
                case "savealertsetting":
                    SaveSetting("SendEventAlerts", request["ueventAlerts"], request["uscanserver"]);
                    return true;
                case "savereportsetting":
                    SaveSetting("SendAlertReports", request["ualertReports"], request["uscanserver"]);
                    return true;
                default:
                    return false;
            }
        }

        private static void SaveSetting(string column, string value, string servername)
        {
            DB.ExecuteNonQuery("UPDATE tsysMailConfig SET " + column + " = @value WHERE Servername = @servername",
                               DB.NewDBParameter("@value", value == "1"), DB.NewDBParameter("@servername", servername));
        }

        /// <summary>Saves the form of the page (the server's, or every server's with "forall"); an empty password keeps
        /// the stored one, since the password box is never filled in.</summary>
        private static JsReturnObject SaveMailConfig(HttpContext context)
        {
            HttpRequest request = context.Request;
            var rObj = new JsReturnObject();
            try
            {
                if (!General.ValidChecksum(request["chksm"], request["chkr"]))
                {
                    throw new CustomException("Invalid checksum.", "");
                }
                int protocol = int.Parse(request["protocol"] ?? "1");
                int port;
                if (protocol != 3 && !int.TryParse(request["SMTPport"], out port))
                {
                    throw new CustomException("Please fill in a valid port.", "");
                }
                var credentialEncryption = (CredentialEncryption)context.Application["CredentialEncryption"];
                string password = request["SMTPPassword"];
                bool forAll = request["forall"] == "on";
                DB.ExecuteNonQuery("UPDATE tsysMailConfig SET AlertProtocol = @protocol, MailServer = @server, Port = @port, MailFrom = @from, " +
                                   "FromDisplayName = @display, MailSsl = @ssl, NeedsAuthentication = @auth, UserName = @username, " +
                                   "ClientId = @clientid, TenantId = @tenantid, ClientSecret = @secret, Error = -1" + // -1: the service's alert mailing tests the saved settings
                                   (string.IsNullOrEmpty(password) ? "" : ", SmtpPassword = @password, SMTPPasswordKeyHash = @keyhash") +
                                   (forAll ? "" : " WHERE Servername = @servername"),
                                   DB.NewDBParameter("@protocol", protocol),
                                   DB.NewDBParameter("@server", request["SMTPserver"] ?? ""),
                                   DB.NewDBParameter("@port", int.TryParse(request["SMTPport"], out port) ? port : DBNull.Value),
                                   DB.NewDBParameter("@from", request["SMTPFROM"] ?? ""),
                                   DB.NewDBParameter("@display", request["SMTPFROMDISPLAY"] ?? ""),
                                   DB.NewDBParameter("@ssl", int.Parse(request["SMTPSSL"] ?? "0")),
                                   DB.NewDBParameter("@auth", request["SMTPAuthenticate"] == "on"),
                                   DB.NewDBParameter("@username", request["SMTPUsername"] ?? ""),
                                   DB.NewDBParameter("@clientid", Guid.TryParse(request["clientId"], out Guid clientId) ? clientId : DBNull.Value),
                                   DB.NewDBParameter("@tenantid", Guid.TryParse(request["tenantId"], out Guid tenantId) ? tenantId : DBNull.Value),
                                   DB.NewDBParameter("@secret", request["clientSecret"] ?? ""),
                                   DB.NewDBParameter("@password", string.IsNullOrEmpty(password) ? "" : credentialEncryption.CredentialEncryptionAlgorithm.EncodePassword(password)),
                                   DB.NewDBParameter("@keyhash", (object)credentialEncryption.credentialEncryptionHash ?? DBNull.Value),
                                   DB.NewDBParameter("@servername", request["servername"] ?? ""));
            }
            catch (Exception ex)
            {
                rObj.Error = true;
                rObj.Emsg = ex.Message;
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }
            return rObj;
        }
    }
}
