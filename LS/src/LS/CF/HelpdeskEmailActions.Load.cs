using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// configuration/HelpdeskEmail/HelpdeskEmailActions.aspx (066): the helpdesk mail accounts' dialog and actions. The
    /// accounts are the rows of zp.helpdeskEmailAccounts that the service's helpdesk mail code polls and sends through;
    /// the dialog (the page's addemailaccountfrm) holds the fields of one account.
    /// </summary>
    public static partial class HelpdeskEmailActions
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            switch ((request["action"] ?? "").ToLowerInvariant())
            {
                case "getemailtemplateattachment":
                    TemplateAttachment(context, request["fileuid"], request["templateid"]);
                    return;
                case "editemailaccount":
                    FillAccountForm((Page)sender, request["id"]);
                    return;
                case "testemailaccounts":
                    Answer(context, TestEmailAccounts(request["onlyerrors"] == "1", request["id"] ?? "-1"));
                    return;
                case "saveemailaccount":
                    Answer(context, SaveEmailAccount(request, (CredentialEncryption)context.Application["CredentialEncryption"]));
                    return;
                case "deleteemailaccount":
                    Answer(context, DeleteEmailAccount(request["id"]));
                    return;
            }
        }

        private static void Answer(HttpContext context, JsReturnObject result)
        {
            context.Response.ContentType = "application/json";
            context.Response.Write(result.GetJson());
            context.Response.End();
        }

        /// <summary>
        /// The protocol choices of the dialog (incoming: 1 POP3, 2 IMAP, 3 Exchange EWS, 4 Microsoft Graph; outgoing: 1 SMTP,
        /// 2 Exchange EWS, 3 Microsoft Graph) as the service's IncomingMailProtocol/OutgoingMailProtocol numbers, by index.
        /// </summary>
        private static readonly byte[] IncomingProtocols = { 0, 1, 0, 2, 3 };
        private static readonly byte[] OutgoingProtocols = { 2, 2, 1, 0 };

        /// <summary>Fills the account dialog's fields with the stored account (passwords are never shown).</summary>
        private static void FillAccountForm(Page page, string id)
        {
            DataTable account = DB.ExecuteDataset("SELECT * FROM zp.helpdeskEmailAccounts WHERE AccountId = @id",
                DB.NewDBParameter("@id", int.TryParse(id, out int accountId) ? accountId : 0));
            if (account.Rows.Count == 0)
            {
                return;
            }
            DataRow row = account.Rows[0];
            string[,] fields = {
                { "displayname", "DisplayName" }, { "address", "Address" }, { "mailserver", "Server" }, { "serverport", "PortIncoming" },
                { "username", "UsernameIncoming" }, { "inboxfolders", "InboxFolders" }, { "archivefolder", "ArchiveFolder" },
                { "ignoredfolder", "TrashFolder" }, { "SMTPserver", "SMTPServer" }, { "SMTPport", "Port" }, { "username2", "UsernameOutgoing" } };
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                ((TextBox)page.FindControl(fields[i, 0])).Text = row[fields[i, 1]].ToString();
            }
            ((CheckBox)page.FindControl("authentication")).Checked = row["AuthenticationIncoming"] as bool? == true;
            ((CheckBox)page.FindControl("authentication2")).Checked = row["AuthenticationOutgoing"] as bool? == true;
        }

        /// <summary>
        /// Saves the posted dialog: a new account without id (or id 0), else that account. An empty password keeps the
        /// stored one; a new one is stored encrypted with its key hash, as the credentials are. The answer's ReturnValue is the account's id.
        /// </summary>
        internal static JsReturnObject SaveEmailAccount(HttpRequest request, CredentialEncryption encryption)
        {
            var result = new JsReturnObject();
            int.TryParse(request["id"], out int id);
            bool noIncoming = request["noincomingmail"] == "on", noOutgoing = request["nooutgoingmail"] == "on";
            int protocol = ParseChoice(request["protocol"], 2, IncomingProtocols.Length);
            int protocol2 = ParseChoice(request["protocol2"], 1, OutgoingProtocols.Length);
            string error = null;
            if (string.IsNullOrWhiteSpace(request["displayname"]) || string.IsNullOrWhiteSpace(request["address"]))
            {
                error = "Please fill in a displayname and an e-mail address.";
            }
            else if (!noIncoming && protocol != 4 && !int.TryParse(request["serverport"], out _)
                     || !noOutgoing && protocol2 != 3 && !int.TryParse(request["SMTPport"], out _))
            {
                error = "Please fill in a valid port.";
            }
            if (error != null)
            {
                result.Error = true;
                result.Emsg = error;
                return result;
            }

            string password = request["password"], password2 = request["password2"];
            var parameters = new[] {
                DB.NewDBParameter("@id", id),
                DB.NewDBParameter("@display", request["displayname"].Trim()),
                DB.NewDBParameter("@address", request["address"].Trim()),
                DB.NewDBParameter("@server", request["mailserver"] ?? ""),
                DB.NewDBParameter("@portin", int.TryParse(request["serverport"], out int portIn) ? portIn : 0),
                DB.NewDBParameter("@sslin", ParseChoice(request["ssl"], 0, 3)),
                DB.NewDBParameter("@authin", request["authentication"] == "on"),
                DB.NewDBParameter("@userin", request["username"] ?? ""),
                DB.NewDBParameter("@protocolin", IncomingProtocols[protocol]),
                DB.NewDBParameter("@inbox", request["inboxfolders"] ?? ""),
                DB.NewDBParameter("@archive", request["archivefolder"] ?? ""),
                DB.NewDBParameter("@trash", request["ignoredfolder"] ?? ""),
                DB.NewDBParameter("@smtp", request["SMTPserver"] ?? ""),
                DB.NewDBParameter("@portout", int.TryParse(request["SMTPport"], out int portOut) ? portOut : 0),
                DB.NewDBParameter("@sslout", ParseChoice(request["ssl2"], 0, 3)),
                DB.NewDBParameter("@authout", request["authentication2"] == "on"),
                DB.NewDBParameter("@userout", request["username2"] ?? ""),
                DB.NewDBParameter("@protocolout", OutgoingProtocols[protocol2]),
                DB.NewDBParameter("@noin", noIncoming),
                DB.NewDBParameter("@noout", noOutgoing),
                DB.NewDBParameter("@clientin", Guid.TryParse(request["clientIdIncoming"], out Guid clientIn) ? clientIn : DBNull.Value),
                DB.NewDBParameter("@tenantin", Guid.TryParse(request["tenantIdIncoming"], out Guid tenantIn) ? tenantIn : DBNull.Value),
                DB.NewDBParameter("@clientout", Guid.TryParse(request["clientIdOutgoing"], out Guid clientOut) ? clientOut : DBNull.Value),
                DB.NewDBParameter("@tenantout", Guid.TryParse(request["tenantIdOutgoing"], out Guid tenantOut) ? tenantOut : DBNull.Value),
                DB.NewDBParameter("@password", string.IsNullOrEmpty(password) ? "" : encryption.CredentialEncryptionAlgorithm.EncodePassword(password)),
                DB.NewDBParameter("@password2", string.IsNullOrEmpty(password2) ? "" : encryption.CredentialEncryptionAlgorithm.EncodePassword(password2)),
                DB.NewDBParameter("@secretin", request["clientSecretIncoming"] ?? ""),
                DB.NewDBParameter("@secretout", request["clientSecretOutgoing"] ?? ""),
                DB.NewDBParameter("@keyhash", (object)encryption.credentialEncryptionHash ?? DBNull.Value) };
            if (id <= 0)
            {
                result.ReturnValue = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO zp.helpdeskEmailAccounts (DisplayName, Address, Server, PortIncoming, SslIncoming,
                    AuthenticationIncoming, UsernameIncoming, PasswordIncoming, ProtocolIncoming, InboxFolders, ArchiveFolder, TrashFolder, SMTPServer, Port,
                    SslOutgoing, AuthenticationOutgoing, UsernameOutgoing, PasswordOutgoing, ProtocolOutgoing, NoIncoming, NoOutgoing, ClientIdIncoming,
                    TenantIdIncoming, ClientSecretIncoming, ClientIdOutgoing, TenantIdOutgoing, ClientSecretOutgoing, PasswordKeyHash, LastChanged)
                    VALUES (@display, @address, @server, @portin, @sslin, @authin, @userin, @password, @protocolin, @inbox, @archive, @trash, @smtp, @portout,
                    @sslout, @authout, @userout, @password2, @protocolout, @noin, @noout, @clientin, @tenantin, @secretin, @clientout, @tenantout, @secretout,
                    @keyhash, GETDATE());
                    SELECT CAST(SCOPE_IDENTITY() AS int)", parameters));
                return result;
            }
            DB.ExecuteNonQuery(@"UPDATE zp.helpdeskEmailAccounts SET DisplayName = @display, Address = @address, Server = @server, PortIncoming = @portin,
                SslIncoming = @sslin, AuthenticationIncoming = @authin, UsernameIncoming = @userin, ProtocolIncoming = @protocolin, InboxFolders = @inbox,
                ArchiveFolder = @archive, TrashFolder = @trash, SMTPServer = @smtp, Port = @portout, SslOutgoing = @sslout, AuthenticationOutgoing = @authout,
                UsernameOutgoing = @userout, ProtocolOutgoing = @protocolout, NoIncoming = @noin, NoOutgoing = @noout, ClientIdIncoming = @clientin,
                TenantIdIncoming = @tenantin, ClientIdOutgoing = @clientout, TenantIdOutgoing = @tenantout, LastChanged = GETDATE()" +
                (string.IsNullOrEmpty(password) ? "" : ", PasswordIncoming = @password, PasswordKeyHash = @keyhash") +
                (string.IsNullOrEmpty(password2) ? "" : ", PasswordOutgoing = @password2, PasswordKeyHash = @keyhash") +
                (string.IsNullOrEmpty(request["clientSecretIncoming"]) ? "" : ", ClientSecretIncoming = @secretin") +
                (string.IsNullOrEmpty(request["clientSecretOutgoing"]) ? "" : ", ClientSecretOutgoing = @secretout") +
                " WHERE AccountId = @id", parameters);
            result.ReturnValue = id;
            return result;
        }

        private static int ParseChoice(string value, int fallback, int count)
        {
            return int.TryParse(value, out int choice) && choice >= 0 && choice < count ? choice : fallback;
        }

        /// <summary>Deletes the account.</summary>
        private static JsReturnObject DeleteEmailAccount(string id)
        {
            DB.ExecuteNonQuery("DELETE FROM zp.helpdeskEmailAccounts WHERE AccountId = @id",
                DB.NewDBParameter("@id", int.TryParse(id, out int accountId) ? accountId : 0));
            return new JsReturnObject();
        }

        /// <summary>
        /// An e-mail template's attachment (an image its text shows by content id), as the templates' links name it: the
        /// file of the helpdesk files folder named by its uid, under the name the template stored; 404 when there is none.
        /// </summary>
        private static void TemplateAttachment(HttpContext context, string fileuid, string templateid)
        {
            object name = DB.ExecuteScalar(@"SELECT TOP 1 htblemailtemplatesattachements.filename FROM htblfiles INNER JOIN htblemailtemplatesattachements
                ON htblemailtemplatesattachements.fileid = htblfiles.fileid WHERE htblfiles.uid = @uid AND htblemailtemplatesattachements.templateid = @templateid",
                DB.NewDBParameter("@uid", int.TryParse(fileuid, out int uid) ? uid : -1),
                DB.NewDBParameter("@templateid", int.TryParse(templateid, out int template) ? template : -1));
            string folder = Path.GetFullPath(FolderMethods.GetPath(LSFolder.HelpdeskFiles));
            string file = Path.GetFullPath(Path.Combine(folder, (fileuid ?? "").Trim()));
            context.Response.Clear();
            if (name == null || name == DBNull.Value || !file.StartsWith(folder) || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                context.Response.End();
                return;
            }
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(name.ToString()) + "\"");
            context.Response.ContentType = "application/octet-stream";
            context.Response.TransmitFile(file);
            context.Response.End();
        }
    }
}
