/*
 * Handles the credential pages. It creates, edits, deletes and imports stored credentials, and
 * maps them to domains, IP addresses, IP ranges, Windows computers and cloud scanning targets.
 * Load and SelectLoad are the entry points: they read an action or type from the request and
 * dispatch to one private handler. Each handler reads HttpContext.Current directly, writes the
 * tsys tables through DB, and reports back through a JsReturnObject serialized into the response.
 * Passwords, sudo passwords and SNMPv3 keys are encoded with the application-wide
 * CredentialEncryption algorithm before storage, and "*****" is treated as a placeholder that
 * leaves a stored secret untouched. After a change, handlers update the cached credential mappings
 * through CredentialMappingsController and refresh state with UpdateController.Update.
 */
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using LS.Models;
using LS.WS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using HtmlAgilityPack;
using System.Data;
using System.Net;
using System.DirectoryServices;
using System.Data.SqlServerCe;
using System.Net.Mail;
using System.Web.Configuration;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Web.SessionState;
using LS.Controllers.Azure;
using LS.Controllers.Intune;

namespace LS.CF
{
    public static partial class Credentialsactions
    {

        /// <summary>
        /// Because the field is static, one repository instance is shared by every request.
        /// ImportCredentials uses it directly to create Intune scanning targets and attach
        /// credentials to them.
        /// </summary>
        private static readonly ScanningTargetRepository _scanningTargetRepository = new ScanningTargetRepository();

        /// <summary>
        /// This property is expression-bodied, so every read builds a new controller. Code that
        /// reads it several times, such as the SelectLoad loop or CredDomainPrior, works with
        /// separate instances.
        /// </summary>
        private static AzureConfigController AzureConfigController => new AzureConfigController();

        private static IntuneConfigController IntuneConfigController => new IntuneConfigController();

        /// <summary>
        /// Each access constructs a fresh controller over a fresh CredentialRepository. Addcred and
        /// Savecred use it only to check whether a credential name is already taken.
        /// </summary>
        private static Controllers.CredentialController CredentialController => new Controllers.CredentialController(new CredentialRepository());

        /// <summary>
        /// Dispatches one credential page request by its action value. Postback actions run inside
        /// a try, so any exception becomes an error JsReturnObject written as JSON. Non-postback
        /// actions run without a catch, so their exceptions propagate to the page. The ref
        /// parameters are filled only by the non-postback addcred action. Every path that completes
        /// ends with UpdateController.Update over all UpdateItem values.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable scanningServers, ref List<string> servers64Bit)
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var ret = new WS.Exclude.JsReturnObject();
            // IsPostBack separates form submissions, which create or change credentials, from
            // plain requests, which delete, rename, reorder or just render.
            if (page.IsPostBack)
            {
                try
                {
                    // Only the query string is read here. The non-postback branch uses
                    // Request["action"], which can also find a form, cookie or server variable
                    // value.
                    switch (context.Request.QueryString["action"])
                    {
                        case "editcred":
                            // Savecred has no catch of its own, so its validation CustomExceptions
                            // and database errors land in the catch blocks below.
                            Savecred(ref ret);
                            break;
                        case "addcred":
                            // Addcred catches its own errors and records them in ret. The write
                            // below therefore sends either the new row or the stored error
                            // message.
                            Addcred(ref ret);
                            break;
                        case "importcredentials":
                            // ImportCredentials clears the response and writes its own JSON, which
                            // is why the write below skips this action.
                            ImportCredentials();
                            break;
                        default:
                            throw new CustomException("Action not found");
                    }
                    // Savecred and Addcred never write to the response themselves, so this single
                    // write sends the ret they filled.
                    if (context.Request.QueryString["action"] != "confirmation" && context.Request.QueryString["action"] != "importcredentials")
                        page.Response.Write(ret.GetJson());

                    // Runs only when no exception was thrown. All UpdateItem values are passed, so
                    // every update item is refreshed after each change.
                    UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
                }
                catch (SqlException ex1)
                {
                    // A single blank row is added before the error flag is set, so the JSON still
                    // carries one row on failure.
                    ret.AddedRows.Add(new[] { " " });
                    ret.Error = true;
                    // Only this error code is reported as a duplicate credential name. Any other
                    // code is shown together with the exception message.
                    if (ex1.ErrorCode == -2146232060)
                        ret.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    else
                        ret.Emsg = ex1.ErrorCode + ": " + ex1.Message;
                    // The write after the switch was skipped by the exception, so the error JSON
                    // is sent here instead.
                    page.Response.Write(ret.GetJson());
                }
                catch (SqlCeException ex2)
                {
                    ret.AddedRows.Add(new[] { " " });
                    ret.Error = true;
                    // This is the SQL Server Compact counterpart: this code is likewise reported
                    // as a duplicate name, and other codes are shown with their message.
                    if (ex2.ErrorCode == -2147467259)
                        ret.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    else
                        ret.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                    page.Response.Write(ret.GetJson());
                }
                catch (Exception ex3)
                {
                    // GetType is compared exactly, so only a plain CustomException skips the log
                    // file; any other type, including a subclass of CustomException, is logged. In
                    // every case the message itself goes to the client.
                    if (ex3.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex3);
                    }
                    ret.Error = true;
                    ret.Emsg = ex3.Message;
                    page.Response.Write(ret.GetJson());
                }
            }
            else
            {
                // The Request indexer searches the query string first, then form, cookies and
                // server variables, so the action value can arrive through any of them.
                switch (context.Request["action"])
                {
                    case "delcred":
                        // Removecred builds and writes its own JSON result, including on failure.
                        Removecred();
                        break;
                    case "addcred":
                        // Fills the caller's table, through the ref parameter, with every scan
                        // server ordered by name.
                        scanningServers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY Servername", new System.Data.IDbDataParameter[] { });
                        // Keeps the names of servers whose Is64bit is non-null and true. The null
                        // test runs first because Field<bool> throws on a DBNull value.
                        servers64Bit = scanningServers.AsEnumerable().Where(x => x.Field<bool?>("Is64bit") != null && x.Field<bool>("Is64bit")).Select(x => x.Field<string>("Servername")).ToList();
                        break;
                    case "domaincredentials":
                        Editdomaincredentials(ref ret);
                        break;
                    case "delDomain":
                        Deldomaincredentials();
                        break;
                    case "CredDomainPrior":
                        CredDomainPrior();
                        break;
                    case "DeleteAssignedCred":
                        DeleteAssignedCred();
                        break;
                    case "uniqueiptable":
                        Edituniqueiptable(ref ret);
                        break;
                    case "delIP":
                        Delip();
                        break;
                    case "deluniwindowscred":
                        Deluniwindowscred();
                        break;
                    case "clearsshcred":
                        Clearsshcred();
                        break;
                    case "clearvmwarecred":
                        Clearvmwarecred();
                        break;
                    case "delMapping":
                        DeleteMapping();
                        break;
                    // These actions only render the page, so they do nothing here; without these
                    // labels the default case would throw.
                    case "editcred":
                    case "loadimportcredentials":
                        break;
                    default:
                        // Unknown actions throw here outside any catch, so the request fails
                        // instead of returning JSON.
                        throw new CustomException("Action not found");
                }
                UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
            }
        }

        /// <summary>
        /// Blanks the username and password of rows with Credtype 4 and GlobalKey 1 instead of
        /// deleting them, so the rows and their CredIDs remain.
        /// </summary>
        private static void Clearvmwarecred()
        {
            DB.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 4 and GlobalKey = 1", new System.Data.IDbDataParameter[] { });
        }

        /// <summary>
        /// Works the same way as Clearvmwarecred, but targets the Credtype 3 row with GlobalKey 1.
        /// </summary>
        private static void Clearsshcred()
        {
            DB.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 3 and GlobalKey = 1", new System.Data.IDbDataParameter[] { });
        }

        /// <summary>
        /// Returns every column of the credential with this CredID. An unknown ID yields an empty
        /// table rather than an error.
        /// </summary>
        public static DataTable Loadcreddetails(int id)
        {
            var cred = id;
            return DB.ExecuteDataset("SELECT * FROM tsysCredentials WHERE CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@CredID", cred) });
        }

        private static void Deluniwindowscred()
        {
            var context = HttpContext.Current;

            // int.Parse throws on a missing or non-numeric CredID. This runs in Load's
            // non-postback branch, so that exception is not caught there.
            var credid = int.Parse(context.Request["CredID"]);
            var computer = context.Request["AssetUnique"];
            // Removes only the pair of this asset and this credential. Other credentials mapped to
            // the same asset stay.
            DB.ExecuteNonQuery("DELETE FROM tsysUniqueWindowsCredentials WHERE " + " AssetUnique=@AssetUnique AND CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@AssetUnique", computer), DB.NewDBParameter("@CredID", credid) });
            // Runs after the database delete, so the cached mapping and the table agree on the
            // removed pair.
            CredentialMappingsController.RemoveCredential(computer, credid, CredentialMappingType.WindowsComputer);
        }

        private static void Delip()
        {
            // The IP address arrives in the DomainName request value. Every credential row for
            // that address is deleted, and the whole mapping is dropped from the cache.
            var domain = HttpContext.Current.Request["DomainName"];
            DB.ExecuteNonQuery("DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@IPAddress", new IDbDataParameter[] { DB.NewDBParameter("@IPAddress", domain) });
            CredentialMappingsController.RemoveMapping(domain, CredentialMappingType.IPAddress);
        }

        private static void Edituniqueiptable(ref WS.Exclude.JsReturnObject ret)
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var originalvalue = context.Request["originalvalue"];
            var value = context.Request["value"];
            // Renames the address on every row that carries the old one, so all of its credentials
            // move at once. The new value is not checked for format here.
            DB.ExecuteNonQuery("UPDATE tsysUniqueIPCredentials SET IPAddress=@newid WHERE IPAddress=@IPAddress", new IDbDataParameter[] { DB.NewDBParameter("@IPAddress", originalvalue), DB.NewDBParameter("@newid", value) });
            // The new value is HTML-encoded before it is echoed back as the single added row.
            ret.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
            // This handler writes the response itself, because Load writes nothing in its
            // non-postback branch.
            page.Response.Write(ret.GetJson());
        }

        private static void DeleteAssignedCred()
        {
            var context = HttpContext.Current;

            // CredID, id and type come only from the query string. For cloud types, id is a
            // numeric scanning target ID. Otherwise it is a domain name, an IP address or an IP
            // range ID.
            var credid = int.Parse(context.Request.QueryString["CredID"]);
            var id = context.Request.QueryString["id"];
            // Spaces are removed, so a value such as "ip range" compares equal to "iprange".
            var type = context.Request.QueryString["type"].Replace(" ", "");

            try
            {
                // Starts as IPRange, which is the value the ipr/iprange branch relies on, since
                // that branch sets no type of its own.
                var mappingType = CredentialMappingType.IPRange;
                // The cloud checks are separate ifs that then fall into the dom/ip/ipr chain
                // below. For a cloud type none of those match, so only the controller call runs.
                if (type == "office365")
                {
                    // For the cloud types, id must parse as an int; a parse failure becomes the
                    // generic CustomException in the catch.
                    Controllers.Office365.Office365ScanningTargetController.DeleteCredential(int.Parse(id), credid);
                    mappingType = CredentialMappingType.Office365;
                }
                if (type == "aws")
                {
                    Controllers.Aws.AwsConfigController.DeleteCredential(int.Parse(id), credid);
                    mappingType = CredentialMappingType.Aws;
                }

                if (type == "azure")
                {
                    AzureConfigController.DeleteScanningTargetCredential(int.Parse(id), credid);
                    mappingType = CredentialMappingType.Azure;
                }

                if (type == "intune")
                {
                    IntuneConfigController.DeleteScanningTargetCredential(int.Parse(id), credid);
                    mappingType = CredentialMappingType.Intune;
                }

                if (type == "dom")
                {
                    // ExecuteDataset runs this DELETE and its returned table is discarded.
                    DB.ExecuteDataset("DELETE FROM tsysDomainCredentials WHERE DomainName=@DomainName AND CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@DomainName", id), DB.NewDBParameter("@CredID", credid) });
                    mappingType = CredentialMappingType.WorkgroupOrDomain;
                }
                else if (type == "ip")
                {
                    DB.ExecuteDataset("DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@IPAddress AND CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@IPAddress", id), DB.NewDBParameter("@CredID", credid) });
                    mappingType = CredentialMappingType.IPAddress;
                }
                else if (type == "ipr" || type == "iprange")
                {
                    DB.ExecuteNonQuery("DELETE FROM tsysIPRangeCredentials WHERE CredID=@CredID AND IPrangeID=@IPrangeID", new IDbDataParameter[] { DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@IPrangeID", id) });
                }
                // The log entry records the mapping id, not the credential name.
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted assigned credential '" + id + "'. (Credential mapping)", User.Current());
                // Runs after the database delete, so the cached mapping loses the same credential.
                CredentialMappingsController.RemoveCredential(id, credid, mappingType);

            }
            catch (Exception)
            {
                // Every failure, including parse errors and controller failures, is replaced by
                // one generic message. The original exception is neither logged nor kept as an
                // inner exception.
                throw new CustomException("Error while deleting Credential from database");
            }
        }

        /// <summary>
        /// Rewrites the priority of each credential in one mapping from the order of the posted
        /// form fields. The first field's credential gets priority 1, the next 2, and so on. The
        /// query string type picks the table or controller, and the domain value names the mapping.
        /// Example: form values 7 then 3 with type=domain set CredID 7 to priority 1 and CredID 3
        /// to priority 2 for that domain.
        /// </summary>
        private static void CredDomainPrior()
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var type = context.Request.QueryString["type"];
            // Holds the next priority. It advances only inside a branch that matched the type, so
            // an unmatched type never moves it past 1.
            var i = 1;
            // Iterates the form keys in posted order, using only the first value of each key as
            // the CredID.
            foreach (string s in context.Request.Form)
            {
                // The counter is written before each update, so for three matched credentials the
                // body reads "123".
                page.Response.Write(i);
                // This parse sits outside the try, so a non-numeric value throws its own exception
                // rather than the priority CustomException below.
                var id = int.Parse(context.Request.Form.GetValues(s)[0]);
                // Starts as IPAddress, which is the value the "All" branch keeps, since it updates
                // IP credentials without setting a type.
                var mappingType = CredentialMappingType.IPAddress;
                try
                {
                    if (type == "domain")
                    {
                        DB.ExecuteDataset("UPDATE tsysDomainCredentials SET Priority=@Priority WHERE DomainName=@DomainName AND CredID=@CredID", new IDbDataParameter[] {
                                DB.NewDBParameter("@Priority", i++),
                                DB.NewDBParameter("@DomainName", context.Request.QueryString["domain"]),
                                DB.NewDBParameter("@CredID", id)
                            });
                        mappingType = CredentialMappingType.WorkgroupOrDomain;
                    }
                    else if (type == "All")
                    {
                        // In the "All" case, the domain query value is treated as an IP address.
                        DB.ExecuteDataset("UPDATE tsysUniqueIPCredentials SET Priority=@Priority WHERE IpAddress=@IpAddress AND CredID=@CredID", new IDbDataParameter[] {
                                DB.NewDBParameter("@Priority", i++),
                                DB.NewDBParameter("@IpAddress", context.Request.QueryString["domain"]),
                                DB.NewDBParameter("@CredID", id)
                            });
                    }
                    else if (type == "iprange")
                    {
                        DB.ExecuteDataset("UPDATE tsysIPRangeCredentials SET Priority=@Priority WHERE IPrangeID=@IPrangeID AND CredID=@CredID", new IDbDataParameter[] {
                                DB.NewDBParameter("@Priority", i++),
                                DB.NewDBParameter("@IPrangeID", context.Request.QueryString["domain"]),
                                DB.NewDBParameter("@CredID", id)
                            });
                        mappingType = CredentialMappingType.IPRange;
                    }
                    else if (type == "aws")
                    {
                        // For the cloud types, the domain query value must parse as an int, the
                        // scanning target or region ID.
                        Controllers.Aws.AwsConfigController.SetCredentialPriority(int.Parse(context.Request.QueryString["domain"]), id, i++);
                        mappingType = CredentialMappingType.Aws;
                    }
                    else if (type == "office365")
                    {
                        Controllers.Office365.Office365ScanningTargetController.SetCredentialPriority(int.Parse(context.Request.QueryString["domain"]), id, i++);
                        mappingType = CredentialMappingType.Office365;
                    }
                    else if (type == "azure")
                    {
                        AzureConfigController.SetPriorityOnScanningTargetCredential(int.Parse(context.Request.QueryString["domain"]), id, i++);
                        mappingType = CredentialMappingType.Azure;
                    }
                    else if (type == "intune")
                    {
                        IntuneConfigController.SetPriorityOnScanningTargetCredential(int.Parse(context.Request.QueryString["domain"]), id, i++);
                        mappingType = CredentialMappingType.Intune;
                    }

                    // The cached mapping is refreshed after every credential, not once after the
                    // loop.
                    CredentialMappingsController.UpdateMapping(mappingType, context.Request.QueryString["domain"]);
                }
                catch (Exception)
                {
                    // A failure stops the loop, and priorities already written stay as written.
                    throw new CustomException("Error while saving priority to database");
                }

            }
            UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
        }

        private static void Deldomaincredentials()
        {
            // DomainName can come from the query string or the form. All credentials of that
            // domain or workgroup are removed, together with its cached mapping.
            var domain = HttpContext.Current.Request["DomainName"];

            DB.ExecuteNonQuery("DELETE FROM tsysDomainCredentials WHERE DomainName=@DomainName", new IDbDataParameter[] { DB.NewDBParameter("@DomainName", domain) });
            CredentialMappingsController.RemoveMapping(domain, CredentialMappingType.WorkgroupOrDomain);
        }

        private static void Editdomaincredentials(ref WS.Exclude.JsReturnObject ret)
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            // Unlike the other non-postback handlers, this one catches its own errors and returns
            // them as JSON, logging any exception that is not exactly a CustomException.
            try
            {
                var value = context.Request["value"];
                var originalvalue = context.Request["originalvalue"];
                // Renames the domain on every row that has the old name, so all of its credentials
                // move with it.
                DB.ExecuteNonQuery("UPDATE tsysDomainCredentials SET DomainName=@DomainName WHERE DomainName=@p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", originalvalue), DB.NewDBParameter("@DomainName", value) });
                // The new name is HTML-encoded before being echoed back as the single added row.
                ret.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                page.Response.Write(ret.GetJson());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
                page.Response.Write(ret.GetJson());
            }
        }

        /// <summary>
        /// Creates one credential from the add form, and for Office 365 and Intune also a scanning
        /// target that uses it. Checks run in this order: name length, name uniqueness, scan server
        /// choice, then type-specific rules. Secrets are then encoded, the row is inserted, and its
        /// new ID, type description, name, username and icon are added to ret. Every exception is
        /// caught here and stored in ret, so Load always has something to write.
        /// </summary>
        private static void Addcred(ref WS.Exclude.JsReturnObject ret)
        {
            var context = HttpContext.Current;

            try
            {
                // Stays DBNull unless the SNMPv3 or SSH certificate branch sets it, so other types
                // insert NULL into Password2.
                var password2 = (object)DBNull.Value;
                // The form's type value is parsed and cast directly to CredentialType. A
                // non-numeric value throws and is reported through the general catch.
                var credType = (CredentialType)int.Parse(context.Request["type"]);
                string credName = (context.Request["name"] ?? "").Trim();
                // Names are trimmed and limited to 100 characters. This check does not reject an
                // empty name.
                if (!string.IsNullOrWhiteSpace(credName) && credName.Length > 100)
                    throw new CustomException("The allowed max. charachters of the name field is 100.");

                var password = context.Request["password"];
                // When no login is posted, the literal "SNMP Community String" becomes the
                // username.
                var username = context.Request["login"] ?? "SNMP Community String";
                username = username.Trim();
                var SSHKey = "";
                var blank = 0;
                var flags = 0;
                // Blank is 1 only for an exactly empty password. The "*****" placeholder and any
                // other value leave it 0.
                if (password == "")
                {
                    blank = 1;
                }
                // The algorithm and its hash both come from the CredentialEncryption object in
                // application state. If that entry is absent, this line throws before anything is
                // inserted.
                var encryption = ((CredentialEncryption)context.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
                var credentialEncryptionHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
                // Application IDs are read only for the matching type. For every other type they
                // stay empty and are stored as NULL.
                var applicationId = credType == CredentialType.Azure ? context.Request["appId"] : "";
                var intuneApplicationId = credType == CredentialType.Intune ? context.Request["intuneAppId"] : "";
                // The duplicate check runs before any write. The SQL catch blocks below still turn
                // a duplicate rejected by the database into the same kind of message.
                if (CredentialController.CredentialExists(credName))
                {
                    throw new CustomException($"This credential name is already in use.");
                }

                // Scan servers come from the cache entry web60scanServers, filled from
                // tsysASServers. ImportCredentials reads the same entry.
                var scanServers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername", new IDbDataParameter[] { });
                var scanningServer = context.Request["scanserver"];
                // With no scan server posted, a default is picked. Office 365 prefers the first
                // 64-bit server by name; every other type takes the first row. An empty server
                // table makes Rows[0] throw, and the general catch reports it.
                if (string.IsNullOrEmpty(scanningServer))
                {
                    if (credType == CredentialType.Office365)
                    {
                        var _64BitScanServers = scanServers.AsEnumerable().Where(x => x.Field<bool?>("Is64bit") != null && x.Field<bool>("Is64bit")).Select(x => x.Field<string>("Servername")).ToList();
                        scanningServer = _64BitScanServers.Count > 0 ? _64BitScanServers[0] : scanServers.Rows[0]["Servername"].ToString();
                    }
                    else
                    {
                        scanningServer = scanServers.Rows[0]["Servername"].ToString();
                    }
                }

                String sql;
                // SNMPv3 flags add an authentication value and a privacy value. authtype 1 adds 1
                // and 2 adds 2; privacytype 1 to 6 adds 16 times that number. Example: authtype 2
                // with privacytype 3 gives 2 + 48 = 50. Values outside these cases add nothing.
                if (credType == CredentialType.SNMPv3)
                {
                    switch (context.Request["authtype"])
                    {
                        case "1":
                            flags++;
                            break;
                        case "2":
                            flags += 2;
                            break;
                    }

                    switch (context.Request["privacytype"])
                    {
                        case "1":
                            flags += 16;
                            break;
                        case "2":
                            flags += 32;
                            break;
                        case "3":
                            flags += 48;
                            break;
                        case "4":
                            flags += 64;
                            break;
                        case "5":
                            flags += 80;
                            break;
                        case "6":
                            flags += 96;
                            break;
                    }

                    // For SNMPv3, password2 holds the encryption key from the form.
                    password2 = context.Request["password2"];
                    // When authtype is not "0", the key must be at least 8 bytes in UTF-8, so four
                    // 2-byte characters pass. The "*****" placeholder is exempt from the length
                    // rule.
                    if (context.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(password2.ToString()).Length < 8 && password2.ToString() != "*****")
                    {
                        throw new CustomException("Encryption key must be at least 8 bytes");
                    }

                    // An empty key is stored as an empty string and is not encoded.
                    if (password2.ToString() != "")
                        password2 = encryption.EncodePassword(password2.ToString());
                }
                // SNMP V2
                else if (credType == CredentialType.SNMP)
                {
                    // A ticked HTML checkbox posts "on". Flags become 1 when only the first box is
                    // ticked and 2 when only the second is; with both or neither ticked they stay
                    // 0.
                    var usr1 = (context.Request["usesnmp1"] == null) ? 0 : (context.Request["usesnmp1"] == "on" ? 1 : 0);
                    var usr2 = (context.Request["usesnmp2"] == null) ? 0 : (context.Request["usesnmp2"] == "on" ? 1 : 0);
                    if (usr1 == 1 & usr2 == 0)
                        flags = 1;
                    else if (usr1 == 0 & usr2 == 1)
                        flags = 2;
                }
                // Windows Credentials
                else if (credType == CredentialType.Windows && password != "*****")
                {
                    // This branch is skipped for the "*****" placeholder, since no new password
                    // was typed.
                    var retPW = "";
                    // UserValidator checks the login, and the string it returns through retPW
                    // replaces the username that gets stored. Only LoginFailure rejects the
                    // credential; any other status lets the save continue.
                    var credentialStatus = UserValidator.ValidateCredentials(username, password, ref retPW);
                    username = retPW;

                    if (credentialStatus == CredentialStatus.LoginFailure)
                        throw new CustomException("Password or username are incorrect...");

                }
                else if (credType == CredentialType.SSHCertificate)
                {
                    // An empty key is allowed and stored as an empty string. A non-empty key must
                    // be longer than 15 characters and start and end with five dashes.
                    SSHKey = context.Request["sshKey"].Trim();


                    if (SSHKey != "")
                    {
                        // Keys of 15 characters or fewer are rejected before the framing check,
                        // which also keeps the Substring calls within range.
                        if (SSHKey.Length > 15)
                        {
                            SSHKey = SSHKey.TrimEnd();
                            SSHKey = SSHKey.TrimStart();

                            if (SSHKey.Substring(0, 5) != "-----" || SSHKey.Substring(SSHKey.Length - 5, 5) != "-----")
                            {
                                throw new CustomException("The ssh private key has the wrong format.");
                            }
                        }
                        else
                        {
                            throw new CustomException("The ssh private key is too short to have the right format.");
                        }

                    }

                    // For SSH certificates, Password2 holds the sudo password, which is encoded
                    // when non-empty.
                    password2 = context.Request["passwordsudo"];
                    if (password2.ToString() != "")
                        password2 = encryption.EncodePassword(password2.ToString());
                }
                else if (credType == CredentialType.Azure)
                {
                    // Throws a CustomException listing every missing or malformed ID, so nothing
                    // is inserted for an invalid Azure entry.
                    ValidateAzureCredentials(username, applicationId);
                }
                else if (credType == CredentialType.Intune)
                {
                    ValidateIntuneCredentials(username, intuneApplicationId);
                }

                // With the placeholder password, the Password column is left out of the insert.
                // For any other password the statement is replaced on the next line.
                sql = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType,Flags,Password2,SSHKey,KeyHash,AzureApplicationId,IntuneApplicationId) VALUES(@login,@name,@blank,@type,@flags,@pw2,@sshCredential,@hash,@AzureApplicationId,@IntuneApplicationId) ";
                if (password != "*****")
                    sql = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,Flags,Password2,SSHKey,KeyHash,AzureApplicationId,IntuneApplicationId) VALUES(@login,@name,@blank, @password,@type,@flags,@pw2,@sshCredential,@hash,@AzureApplicationId,@IntuneApplicationId) ";
                // Encoding happens after the statement is chosen, so the placeholder test sees the
                // raw value. An empty password stays empty, and Blank records that.
                if (password != "")
                    password = encryption.EncodePassword(password);
                // All parameters are passed even when the chosen statement has no @password. The
                // new identity comes back through id.
                DB.ExecuteInsert(sql, out int id, new IDbDataParameter[] { DB.NewDBParameter("@login", username), DB.NewDBParameter("@name", credName), DB.NewDBParameter("@password", password), DB.NewDBParameter("@blank", blank), DB.NewDBParameter("@type", credType), DB.NewDBParameter("@flags", flags), DB.NewDBParameter("@pw2", password2), DB.NewDBParameter("@sshCredential", SSHKey), DB.NewDBParameter("@hash", (credentialEncryptionHash == null) ? DBNull.Value : credentialEncryptionHash), DB.NewDBParameter("@AzureApplicationId", String.IsNullOrWhiteSpace(applicationId) ? DBNull.Value : applicationId), DB.NewDBParameter("@IntuneApplicationId", String.IsNullOrWhiteSpace(intuneApplicationId) ? DBNull.Value : intuneApplicationId) });

                // The row order is ID, type description, name, username, icon. The text fields are
                // HTML-encoded; the icon is passed as GetIcon returns it.
                ret.AddedRows.Add(new[] { id.ToString(), HttpUtility.HtmlEncode(credType.GetDescription()), HttpUtility.HtmlEncode(credName), HttpUtility.HtmlEncode(username), credType.GetIcon() });
                LoggingController.InsertLogItem(LogAction.Added, "Added credential: '" + credName + "'(Credentials)", User.Current());

                // An Office 365 credential gets its own new scanning target on the chosen server:
                // enabled, set to scan now, with the default schedule. The credential is attached
                // to it at priority 1.
                if (credType == CredentialType.Office365)
                {
                    var scanningTargetId = Controllers.Office365.Office365ScanningTargetController.AddScanningTarget(new Models.Office365.Office365ScanningTarget()
                    {
                        Description = "",
                        Enabled = true,
                        ScanNow = true,
                        Schedule = General.CreateDefaultScanSchedule(),
                        Servername = scanningServer
                    });

                    // A non-positive target ID skips linking, refreshing, logging and the mapping
                    // update. The credential row inserted above stays.
                    if (scanningTargetId > 0)
                    {
                        Controllers.Office365.Office365ScanningTargetController.AddCredential(scanningTargetId, id, 1);
                        UpdateController.Update(UpdateItem.Office365ScanningTargets);
                        LoggingController.InsertLogItem(LogAction.Added, "Added Office 365 scanning target. (Scanning targets)", User.Current());
                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, scanningTargetId.ToString());
                    }
                }
                else if (credType == CredentialType.Intune)
                {
                    // Intune can name its own scan server. When that field is absent, the server
                    // chosen above is used.
                    var intuneScanningServer = context.Request["scanserverIntune"];
                    intuneScanningServer = intuneScanningServer == null ? scanningServer : intuneScanningServer;
                    var scanningTarget = new Models.Intune.IntuneScanningTarget
                    {
                        Description = "",
                        Enabled = true,
                        ScanNow = true,
                        Schedule = General.CreateDefaultScanSchedule(),
                        Servername = intuneScanningServer,
                    };
                    var scanningTargetId = IntuneConfigController.AddScanningTarget(scanningTarget);
                    if (scanningTargetId > 0)
                    {
                        IntuneConfigController.AddCredentialToScanningTarget(scanningTargetId, id, 1);
                        UpdateController.Update(UpdateItem.IntuneScanningTargets);
                        LoggingController.InsertLogItem(LogAction.Added, "Added Intune scanning target. (Scanning targets)", User.Current());
                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, scanningTargetId.ToString());
                    }
                }

            }
            catch (SqlException ex)
            {
                ret.Error = true;
                // The first SQL error with number 2601 or 2627 is reported as a duplicate
                // credential name. Any other error shows its code and message.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                    ret.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                else
                    ret.Emsg = ex.ErrorCode + ": " + ex.Message;
            }
            catch (SqlCeException ex)
            {
                ret.Error = true;
                // Native error 25016 from SQL Server Compact gets the same duplicate-name message.
                if (ex.Errors[0].NativeError == 25016)
                    ret.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                else
                    ret.Emsg = ex.ErrorCode + ": " + ex.Message;
            }
            catch (Exception ex)
            {
                // Only an exception that is not exactly a CustomException is logged, but the
                // message of every exception reaches the client through ret.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
        }

        /// <summary>
        /// Deletes one credential and, when it feeds an Office 365 or Intune target, that scanning
        /// target too. The cached mappings are read before the delete, while they still list the
        /// credential. A JSON result is written in every case.
        /// </summary>
        private static void Removecred()
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var ret = new WS.Exclude.JsReturnObject();
            try
            {
                // The id comes from the query string or the form. A missing or non-numeric value
                // is caught below and returned as an error.
                var credid = int.Parse(context.Request["id"]);

                // The name is read before the delete, so the log entry can still show it.
                var credName = (string)DB.ExecuteScalar("Select credname from tsyscredentials WHERE CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@CredID", credid) });
                // Selects every cached mapping whose credentials include this CredID.
                var mappings = CredentialMappingsController.GetCachedCredentialMappings().Where(x => x.Value.Credentials.Any(y => y.Value.CredID == credid)).ToList();
                // When an Office 365 mapping is among them, the scanning target named by the
                // ItemID of the first matched mapping is deleted, and that mapping is removed from
                // the cache. The Intune branch runs the same steps only when no Office 365 mapping
                // matched.
                if (mappings.Any(x => x.Value.Type == CredentialMappingType.Office365))
                {
                    var mapping = mappings.First();
                    Controllers.Office365.Office365ScanningTargetController.DeleteScanningTarget(int.Parse(mapping.Value.ItemID));
                    UpdateController.Update(UpdateItem.Office365ScanningTargets);
                    mapping = mappings.First();
                    CredentialMappingsController.RemoveMapping(mapping.Value.ItemID, CredentialMappingType.Office365);
                }
                else if (mappings.Any(x => x.Value.Type == CredentialMappingType.Intune))
                {
                    var controller = IntuneConfigController;
                    var mapping = mappings.First();
                    controller.DeleteScanningTarget(int.Parse(mapping.Value.ItemID));
                    UpdateController.Update(UpdateItem.IntuneScanningTargets);
                    mapping = mappings.First();
                    CredentialMappingsController.RemoveMapping(mapping.Value.ItemID, CredentialMappingType.Intune);
                }

                // After the row is gone, DeleteCredential clears the credential from the remaining
                // cached mappings.
                DB.ExecuteNonQuery("DELETE FROM tsyscredentials WHERE CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@CredID", credid) });
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted credential: '" + credName + "'(Credentials)", User.Current());
                CredentialMappingsController.DeleteCredential(credid);
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e);
                }
                ret.Error = true;
                ret.Emsg = e.Message;
            }
            // Written after the try, so success sends an empty result and failure sends the error
            // message.
            page.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Updates one credential from the edit form. It builds an UPDATE whose SET list depends on
        /// the credential type and on which fields carry the "*****" placeholder; a placeholder
        /// leaves that column unchanged. It throws rather than catching, so Load reports its
        /// validation and database errors. After the update it refreshes the cached mappings for
        /// this credential and logs the change.
        /// </summary>
        private static void Savecred(ref WS.Exclude.JsReturnObject ret)
        {
            var context = HttpContext.Current;

            // The ID comes from the query string only. A missing or non-numeric ID throws into
            // Load's catch.
            var id = int.Parse(context.Request.QueryString["id"]);
            var username = context.Request["login"] ?? "SNMP Community String";
            username = username.Trim();
            var credName = (context.Request["name"] ?? "").Trim();
            if (!string.IsNullOrWhiteSpace(credName) && credName.Length > 100)
                throw new CustomException("The allowed max. charachters of the name field is 100.");
            var password = context.Request["password"];
            var password2 = "";
            // credtype is parsed as a plain int and compared with CredentialType values below. A
            // number matching none of them updates only the common columns.
            var credType = int.Parse(context.Request["credtype"]);
            var keyString = "";
            int flags = 0;
            // global is true only for the exact value "1".
            var global = (context.Request["global"] ?? "") == "1";
            String sql;
            var applicationId = context.Request["appId"];
            var intuneApplicationId = context.Request["intuneAppId"];

            // The check excludes this credential's own ID, so saving it under its current name
            // passes.
            if (CredentialController.CredentialExists(credName, id))
            {
                throw new CustomException($"This credential name is already in use.");
            }

            // For a global credential, the posted name is discarded and the stored name is written
            // back, so its name does not change here.
            if (global)
            {
                credName = DB.ExecuteScalar("SELECT TOP 1 Credname FROM tsysCredentials WHERE CredID = @credId", new IDbDataParameter[] { DB.NewDBParameter("@credId", id) }).ToString();
            }

            var encryption = ((CredentialEncryption)context.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
            var credentialEncryptionHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
            // KeyHash is always rewritten with the current hash, together with username and name.
            sql = "UPDATE tsyscredentials SET Username=@login, Credname=@name, KeyHash=@hash";

            // The placeholder leaves Password out of the SET list, so the stored encoded password
            // is kept.
            if (password != "*****")
                sql += ", Password=@password ";
            // An empty password sets Blank=1. A new non-empty password clears the flag after the
            // update below; the "*****" placeholder leaves Blank as it is.
            if (password == "")
                sql += ", Blank=1 ";
            // Computed from the raw form value, before encoding replaces it below.
            var clearBlank = password != "" && password != "*****";

            if (credType == (int)CredentialType.SSHCertificate)
            {
                keyString = context.Request["SSHKey"].Trim();

                // Only a key other than the placeholder is checked and written; the placeholder
                // keeps the stored key.
                if (keyString != "*****")
                {
                    if (keyString.Substring(0, 5) != "-----" || keyString.Substring(keyString.Length - 5, 5) != "-----")
                    {
                        throw new CustomException("The ssh private key has the wrong format.");
                    }

                    sql += ", SSHKey=@SSHKey";
                }

                // For this type Password2 holds the sudo password. The placeholder keeps the
                // stored one; an empty value is written and clears it.
                password2 = context.Request["passwordsudo"];

                if (password2 != "*****")
                    sql += ", Password2=@pw2 ";
                if (password2 != "")
                    password2 = encryption.EncodePassword(password2);
            }
            else if (credType == (int)CredentialType.SNMPv3)
            {
                // Flags are always rewritten for SNMPv3, even when the key keeps its placeholder.
                sql += ", Flags=@flags ";
                password2 = context.Request["password2"];
                // This applies the same rule as Addcred: with authentication enabled, the key
                // needs at least 8 UTF-8 bytes unless the placeholder is posted.
                if (context.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(password2).Length < 8 && password2 != "*****")
                {
                    throw new CustomException("Encryption key must be at least 8 bytes");
                }

                if (password2 != "*****")
                    sql += ", Password2=@pw2 ";
                if (password2 != "")
                    password2 = encryption.EncodePassword(password2);
                // The posted authtype and privacytype are parsed and summed as they are; for
                // example 2 and 48 give 50. If either is missing or non-numeric, this throws.
                flags += int.Parse(context.Request["authtype"]) + int.Parse(context.Request["privacytype"]);
            }
            else if (credType == (int)CredentialType.SNMP)
            {
                // SNMP flags follow the same checkbox rule as Addcred: 1 for only the first box, 2
                // for only the second, otherwise 0.
                sql += ", Flags=@flags ";
                var usr1 = context.Request["usesnmp1"] == null ? 0 : context.Request["usesnmp1"] == "on" ? 1 : 0;
                var usr2 = context.Request["usesnmp2"] == null ? 0 : context.Request["usesnmp2"] == "on" ? 1 : 0;
                if (usr1 == 1 & usr2 == 0)
                    flags = 1;
                else if (usr1 == 0 & usr2 == 1)
                    flags = 2;
            }
            else if (credType == (int)CredentialType.Windows)
            {
                // A newly typed password is checked through UserValidator, and the returned retPW
                // becomes the stored username.
                if (password != "*****")
                {
                    var retPW = "";
                    var credStatus = UserValidator.ValidateCredentials(username, password, ref retPW);
                    username = retPW;
                    if (credStatus == CredentialStatus.LoginFailure)
                        throw new CustomException("Password is not correct for this username.");
                }
                else if (!username.Contains(@"@"))
                {
                    var array = username.Split('\\');
                    var domainName = array.Length > 1 ? array[0] : "";
                    var userName = array.Length > 1 ? array[1] : array[0];

                    if (string.IsNullOrWhiteSpace(domainName))
                    {
                        // A credential with no stored password skips the recheck, and so does one
                        // whose password decodes to blank.
                        var oldPwCrypt = (string)DB.ExecuteScalar("Select password from tsyscredentials WHERE CredID=@CredID", new IDbDataParameter[] { DB.NewDBParameter("@CredID", id) });

                        if (!string.IsNullOrWhiteSpace(oldPwCrypt))
                        {
                            var oldPw = encryption.DecodePassword(oldPwCrypt, credentialEncryptionHash);

                            if (!string.IsNullOrWhiteSpace(oldPw))
                            {
                                var retPW = "";
                                var credStatus = UserValidator.ValidateCredentials(userName, oldPw, ref retPW);
                                username = retPW;

                                if (credStatus == CredentialStatus.LoginFailure)
                                    throw new CustomException("Password or username are incorrect...");
                            }
                        }
                    }
                }
            }
            else if (credType == (int)CredentialType.Azure)
            {
                // The IDs are validated before their column joins the SET list, so an invalid
                // Azure entry throws before any update.
                ValidateAzureCredentials(username, applicationId);
                // Add ApplicationID to the query
                sql = sql + ",AzureApplicationID=@AzureApplicationID";
            }
            else if (credType == (int)CredentialType.Intune)
            {
                // The Intune login must pass the email and GUID checks before IntuneApplicationID
                // is added to the SET list.
                ValidateIntuneCredentials(username, intuneApplicationId);
                sql = sql + ",IntuneApplicationID=@IntuneApplicationID";
            }

            sql += " WHERE CredID=@id";
            if (password != "")
                password = encryption.EncodePassword(password);
            // Every parameter is supplied whatever the SET list contains; the statement uses only
            // the ones it names.
            DB.ExecuteNonQuery(sql, new IDbDataParameter[] {
                    DB.NewDBParameter("@id", id),
                    DB.NewDBParameter("@login", username),
                    DB.NewDBParameter("@name", credName),
                    DB.NewDBParameter("@password", password),
                    DB.NewDBParameter("@flags", flags),
                    DB.NewDBParameter("@pw2", password2),
                    DB.NewDBParameter("@SSHKey", keyString),
                    DB.NewDBParameter("@hash", (credentialEncryptionHash == null) ? DBNull.Value : credentialEncryptionHash),
                    DB.NewDBParameter("@AzureApplicationID", String.IsNullOrWhiteSpace(applicationId) ? DBNull.Value : applicationId),
                    DB.NewDBParameter("@IntuneApplicationID", String.IsNullOrWhiteSpace(intuneApplicationId) ? DBNull.Value : intuneApplicationId)
                });
            if (clearBlank)
                DB.ExecuteNonQuery("UPDATE tsyscredentials SET Blank=0 WHERE CredID=@id", new IDbDataParameter[] { DB.NewDBParameter("@id", id) });

            // Refreshes the cached mappings for this credential ID, so they reflect the saved
            // values.
            CredentialMappingsController.UpdateMappingWithCredential(id);
            LoggingController.InsertLogItem(LogAction.Changed, "Altered credential: '" + credName + "'. (Credentials)", User.Current());

        }

        /// <summary>
        /// Throws an exception if the Azure directory ID or application ID is missing or not a GUID.
        /// </summary>
        private static void ValidateAzureCredentials(string login, string applicationId)
        {
            // Messages accumulate and are joined with <br/>. For example, a blank directory ID and
            // an application ID of "abc" produce "A Directory ID is required.<br/>Application ID
            // must be a GUID (...)" in one exception.
            var message = string.Empty;
            if (string.IsNullOrWhiteSpace(login))
            {
                message = $"A Directory ID is required.";
            }
            else
            {
                if (!Guid.TryParse(login, out Guid id))
                {
                    message += "Directory ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).";
                }
            }

            if (string.IsNullOrWhiteSpace(applicationId))
            {
                message = $"{message}{(string.IsNullOrWhiteSpace(message) ? "" : "<br/>")}An Application ID is required.";
            }
            else
            {
                if (!Guid.TryParse(applicationId, out Guid id))
                {
                    message = $"{message}{(string.IsNullOrWhiteSpace(message) ? "" : "<br/>")}Application ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).";
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                throw new CustomException(message);
            }
        }

        /// <summary>
        /// Follows the same pattern as the Azure check, but the login must be a non-empty address
        /// that passes General.IsValidEmail. All problems are reported together in one
        /// CustomException, separated by &lt;br/&gt;.
        /// </summary>
        private static void ValidateIntuneCredentials(string login, string applicationId)
        {
            var message = string.Empty;

            if (string.IsNullOrWhiteSpace(login))
            {
                message += $"A username is required.";
            }
            else if (!General.IsValidEmail(login))
            {
                message += $"The username must be an email address.";
            }

            if (string.IsNullOrWhiteSpace(applicationId))
            {
                message = $"{message}{(string.IsNullOrWhiteSpace(message) ? "" : "<br/>")}An Application ID is required.";
            }
            else
            {
                if (!Guid.TryParse(applicationId, out Guid id))
                {
                    message = $"{message}{(string.IsNullOrWhiteSpace(message) ? "" : "<br/>")}Application ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).";
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                throw new CustomException(message);
            }
        }

        /// <summary>
        /// Serves the credential picker that attaches credentials to a mapping. A plain request
        /// returns the non-global credentials that can still be added to the given target. A
        /// postback either creates a new credential with its link (SAddcred) or links the selected
        /// existing credentials, and writes JSON either way. On postback the returned table is
        /// empty.
        /// </summary>
        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var type = context.Request.QueryString["type"];
            // mtype is the value SelectMappingCode returns. The branches below compare it with
            // office365, aws, azure, intune, windows, dom and ipr.
            var mtype = SelectMappingCode(context.Request["mtype"]);
            var ret = new WS.Exclude.JsReturnObject();

            var dt = new DataTable();

            if (!page.IsPostBack)
            {
                // Branch order matters: the cloud mtype values are tested before type. The "new"
                // query value then separates listing for an existing mapping from listing for a
                // new one.
                if (mtype == "office365")
                {
                    // Lists non-global credentials with Credtype 12 that are not yet linked to the
                    // scanning target given by id.
                    dt = DB.ExecuteDataset(@"SELECT Username, CredID, Credname, Credtype FROM tsysCredentials WHERE Credtype = 12 AND GlobalKey = 0 AND 
                                                    CredID NOT IN (SELECT CredId FROM tsysO365ScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId)",
                                            new IDbDataParameter[] { DB.NewDBParameter("@ScanningTargetId", context.Request.QueryString["id"]) });
                }
                else if (mtype == "aws")
                {
                    // Lists non-global credentials with Credtype 10 that are not yet linked to the
                    // region given by id.
                    dt = DB.ExecuteDataset(@"SELECT Username, CredID, Credname, Credtype FROM tsysCredentials WHERE Credtype = 10 AND GlobalKey = 0 AND 
                                                    CredID NOT IN (SELECT CredId FROM tsysAWSScanningRegionCredential WHERE ScanningRegionId = @scanningRegionId)",
                                            new IDbDataParameter[] { DB.NewDBParameter("@scanningRegionId", context.Request.QueryString["id"]) });
                }
                else if (mtype == "azure")
                {
                    var scanningTargetId = int.Parse(context.Request.QueryString["id"]);
                    dt = AzureConfigController.GetUnmappedNonGlobalAzureScanningCredentials(scanningTargetId);
                }
                else if (mtype == "intune")
                {
                    var scanningTargetId = int.Parse(context.Request.QueryString["id"]);
                    dt = IntuneConfigController.GetUnmappedNonGlobalScanningCredentials(scanningTargetId);
                }
                else if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                {
                    // Windows-computer links are replaced wholesale on save, so no already-linked
                    // credentials are excluded from this list.
                    dt = DB.ExecuteDataset(
                      @"SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype = 1 AND GlobalKey = 0", new IDbDataParameter[] { });
                }
                else if ((context.Request.QueryString["new"] != "1") && (type == "Windows" || (type == "mapping" && mtype == "dom")))
                {
                    // Lists non-global Credtype 1 credentials that are not yet linked to the
                    // domain named in id.
                    dt = DB.ExecuteDataset(
                        @"SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype = 1 AND CredID NOT IN (SELECT CredID FROM tsysDomainCredentials WHERE DomainName=@DomainName) AND GlobalKey = 0", new[] { DB.NewDBParameter("@DomainName", context.Request.QueryString["id"]) });
                }
                else if ((context.Request.QueryString["new"] != "1") && (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr")))
                {
                    // For IP ranges, every credential type except AWS, Azure, Office 365 and
                    // Intune qualifies, minus those already linked to the range.
                    dt = DB.ExecuteDataset(@"SELECT Username, CredID, Credname, Credtype FROM tsysCredentials 
                                               WHERE CredID NOT IN (SELECT CredID FROM tsysIPRangeCredentials WHERE IPrangeID = @iprangeId) 
                                               AND Credtype NOT IN (@AWS, @Azure, @Office365, @Intune) AND GlobalKey = 0", new[] { DB.NewDBParameter("@iprangeId", context.Request.QueryString["id"]), DB.NewDBParameter("@AWS", CredentialType.AWS), DB.NewDBParameter("@Azure", CredentialType.Azure), DB.NewDBParameter("@Office365", CredentialType.Office365), DB.NewDBParameter("@Intune", CredentialType.Intune) });
                }
                else if (context.Request.QueryString["new"] != "1")
                {
                    // Any other request for an existing mapping treats id as an IP address.
                    dt = DB.ExecuteDataset(@"SELECT Username,CredID,Credname,Credtype  FROM tsysCredentials 
                                               WHERE CredID NOT IN (SELECT CredID FROM tsysuniqueipcredentials WHERE IPAddress=@ipaddress) 
                                               AND Credtype NOT IN (@AWS, @Azure, @Office365, @Intune) AND GlobalKey = 0", new[] { DB.NewDBParameter("@ipaddress", context.Request.QueryString["id"]), DB.NewDBParameter("@AWS", CredentialType.AWS), DB.NewDBParameter("@Azure", CredentialType.Azure), DB.NewDBParameter("@Office365", CredentialType.Office365), DB.NewDBParameter("@Intune", CredentialType.Intune) });
                }
                else if (context.Request.QueryString["type"] == "Windows" && context.Request.QueryString["new"] == "1")
                {
                    // A new mapping has no links yet, so no exclusion subquery is needed.
                    dt = DB.ExecuteDataset(
                       @"SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype = 1 AND GlobalKey = 0", new IDbDataParameter[] { });
                }
                else if (context.Request.QueryString["type"] != "Windows" && context.Request.QueryString["new"] == "1")
                {
                    dt = DB.ExecuteDataset(@"SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE GlobalKey = 0", new IDbDataParameter[] { });
                }
            }
            else
            {
                // A posted password and name mean a brand-new credential is being created from the
                // picker; otherwise the post carries a selection of existing credentials.
                if (!string.IsNullOrEmpty(context.Request["password"]) && !string.IsNullOrEmpty(context.Request["name"]))
                {
                    SAddcred(ref ret);
                    UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
                    page.Response.Write(ret.GetJson());
                }
                else
                {
                    try
                    {
                        var js = new JavaScriptSerializer();
                        // selected is a JSON array whose entries must be strings holding CredIDs.
                        // A numeric entry fails the string cast below and is reported by the
                        // general catch.
                        var values = (Array)js.Deserialize(context.Request["selected"], typeof(object[]));
                        var newid = context.Request.QueryString["id"];
                        // Priorities for new links start at 500 and rise by one per credential, so
                        // three selections get 500, 501 and 502. Windows-computer links neither
                        // use nor advance it.
                        var priority = 500;
                        // For a new mapping, the target comes from the form's newID instead of the
                        // query string id.
                        if (context.Request["new"] == "1")
                        {
                            newid = context.Request["newID"];
                        }
                        // IsWorkgroup is 0 only for the exact text "False"; any other value,
                        // including none, gives 1.
                        var isworkgroup = context.Request["isworkgroup"] == "False" ? 0 : 1;
                        if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                        {
                            // A Windows computer's credential set is replaced: all existing links
                            // for the asset are deleted first, matching case-insensitively.
                            DB.ExecuteNonQuery("DELETE FROM tsysUniqueWindowsCredentials WHERE LOWER(AssetUnique)=LOWER(@AssetUnique)", new[] { DB.NewDBParameter("@AssetUnique", newid) });
                        }
                        else if (type == "Windows" || (type == "mapping" && mtype == "dom"))
                        {
                            // When the domain already exists with different casing, the stored
                            // spelling is reused so the new rows join the existing mapping.
                            var dt2 = DB.ExecuteDataset("SELECT DomainName FROM tsysDomainCredentials WHERE LOWER(DomainName) = LOWER(@DomainName)", new[] { DB.NewDBParameter("@DomainName", newid) });
                            if (dt2.Rows.Count > 0)
                            {
                                newid = dt2.Rows[0][0].ToString();
                            }
                        }

                        int credid;
                        foreach (var value in values)
                        {
                            // Each selected value must parse as an int.
                            credid = int.Parse((string)value);

                            if (mtype == "office365")
                            {
                                // The target ID comes from office365select when it is posted,
                                // otherwise from newid, and must parse as an int.
                                Controllers.Office365.Office365ScanningTargetController.AddCredential(int.Parse(context.Request["office365select"] ?? newid), credid, priority++);
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, context.Request["office365select"] ?? newid);
                            }
                            else if (mtype == "aws")
                            {
                                // The region ID comes from awsregionselect when it is posted,
                                // otherwise from newid.
                                Controllers.Aws.AwsConfigController.AddCredential(int.Parse(context.Request["awsregionselect"] ?? newid), credid, priority++);
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.Aws, context.Request["awsregionselect"] ?? newid);
                            }
                            else if (mtype == "azure")
                            {
                                // newid is missing the first time a credential is created..
                                var scanningTargetId = 0;
                                // azureselect is tried first, then newid. If neither is a number
                                // the request fails with a prompt to pick a target, and
                                // credentials linked earlier in the loop stay linked.
                                if (int.TryParse(context.Request["azureselect"], out scanningTargetId) || int.TryParse(newid, out scanningTargetId))
                                {
                                    AzureConfigController.AddCredentialToScanningTarget(scanningTargetId, credid, priority++);
                                    CredentialMappingsController.UpdateMapping(CredentialMappingType.Azure, scanningTargetId.ToString());
                                }
                                else
                                {
                                    throw new CustomException("Please select an Azure scanning target.");
                                }
                            }
                            else if (mtype == "intune")
                            {
                                // newid is missing the first time a credential is created..
                                var scanningTargetId = 0;
                                // Follows the same order as Azure: intuneselect first, then newid,
                                // otherwise a CustomException.
                                if (int.TryParse(context.Request["intuneselect"], out scanningTargetId) || int.TryParse(newid, out scanningTargetId))
                                {
                                    IntuneConfigController.AddCredentialToScanningTarget(scanningTargetId, credid, priority++);
                                    CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, scanningTargetId.ToString());
                                }
                                else
                                {
                                    throw new CustomException("Please select an Intune scanning target.");
                                }
                            }
                            else if (type == "Windows" || (type == "mapping" && mtype == "dom"))
                            {
                                // Inserts the domain link with the next priority. A duplicate pair
                                // lands in the SqlException catch with a Domain/Workgroup message.
                                DB.ExecuteNonQuery("INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@DomainName,@CredID,@Priority,@IsWorkgroup)", new[] { DB.NewDBParameter("@DomainName", newid), DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@Priority", priority++), DB.NewDBParameter("@IsWorkgroup", isworkgroup) });
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.WorkgroupOrDomain, newid);
                            }
                            // Case when saving new iprange-cred mapping
                            else if (type == "iprange" || (type == "mapping" && mtype == "ipr"))
                            {
                                // iprangeselect, when posted, overrides newid as the range ID for
                                // both the row and the cache key.
                                DB.ExecuteNonQuery("INSERT INTO tsysIPRangeCredentials(IprangeID, CredID, Priority) values(@IprangeID,@CredID,@Priority)", new[] { DB.NewDBParameter("@IprangeID", context.Request["iprangeselect"] ?? newid), DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@Priority", priority++) });
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.IPRange, context.Request["iprangeselect"] ?? newid);
                            }
                            else if (type == "uniquewin" || (type == "mapping" && mtype == "windows"))
                            {
                                // Windows-computer links have no priority column.
                                DB.ExecuteNonQuery("INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@AssetUnique,@CredID)", new[] { DB.NewDBParameter("@AssetUnique", newid), DB.NewDBParameter("@CredID", credid) });
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.WindowsComputer, newid);
                            }
                            else
                            {
                                // Any remaining type is stored as an IP address link.
                                DB.ExecuteNonQuery("INSERT INTO tsysUniqueIPCredentials(IpAddress, CredID, Priority) values(@IpAddress,@CredID,@Priority)", new[] { DB.NewDBParameter("@IpAddress", newid), DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@Priority", priority++) });
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.IPAddress, newid);
                            }
                            // The credential's name and type are read back to build the response
                            // row.
                            var credInfo = DB.ExecuteDataset("SELECT Credname,CredType FROM tsysCredentials WHERE CredID=@CredID", new[] { DB.NewDBParameter("@CredID", credid) });
                            if (type == "mapping")
                            {
                                // Mapping rows carry a readable mapping type, and an mtype outside
                                // the switch keeps "IP Address". These labels are the same strings
                                // DeleteMapping switches on.
                                var mappingType = "IP Address";
                                switch (mtype)
                                {
                                    case "windows":
                                        mappingType = "Windows Computer";
                                        break;
                                    case "ipr":
                                        mappingType = "IP Range";
                                        break;
                                    case "dom":
                                        mappingType = "Workgroup or Domain";
                                        break;
                                    case "aws":
                                        mappingType = "AWS";
                                        break;
                                    case "office365":
                                        mappingType = "Office 365";
                                        break;
                                    case "azure":
                                        mappingType = "Azure";
                                        break;
                                    case "intune":
                                        mappingType = "Intune";
                                        break;
                                }

                                // Mapping rows have seven fields: ID, type description, name,
                                // target, mapping type, display text and icon. For ranges the
                                // display text is the posted iprangetext. The log line reads the
                                // newid request value.
                                ret.AddedRows.Add(new[] { credid.ToString(), ((CredentialType)credInfo.Rows[0]["CredType"]).GetDescription(), HttpUtility.HtmlEncode(credInfo.Rows[0]["Credname"].ToString()), HttpUtility.HtmlEncode(newid), mappingType, HttpUtility.HtmlEncode(mtype == "ipr" ? context.Request["iprangetext"] : newid), ((CredentialType)credInfo.Rows[0]["CredType"]).GetIcon() });
                                LoggingController.InsertLogItem(LogAction.Added, "Added new mapping with name '" + context.Request["newid"] + "'. (Credential mapping)", User.Current());
                            }
                            else
                            {
                                // Non-mapping rows have five fields: ID, type description, name,
                                // target and icon.
                                ret.AddedRows.Add(new[] { credid.ToString(), ((CredentialType)credInfo.Rows[0]["CredType"]).GetDescription(), HttpUtility.HtmlEncode(credInfo.Rows[0]["Credname"].ToString()), HttpUtility.HtmlEncode(newid), ((CredentialType)credInfo.Rows[0]["CredType"]).GetIcon() });
                            }
                        }
                        // Runs only when every selected credential was linked.
                        UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
                        page.Response.Write(ret.GetJson());
                    }
                    catch (SqlException ex1)
                    {
                        // Builds a label for what was duplicated, tested in the same order as the
                        // inserts above.
                        var type2 = "";
                        if (context.Request["type"] == "uniquewin" || (type == "mapping" && mtype == "windows"))
                        {
                            type2 = "Computer netbios name";
                        }
                        else if (context.Request["type"] == "Windows" || (type == "mapping" && mtype.Replace("\\", "") == "dom"))
                        {
                            type2 = "Domain/Workgroup";
                        }
                        else if (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr"))
                        {
                            type2 = "IP range + credential";
                        }
                        else
                        {
                            type2 = "IP address + credential";
                        }
                        ret.Error = true;
                        // Only this error code gets the duplicate message; any other code is shown
                        // with its message.
                        if (ex1.ErrorCode == -2146232060)
                            ret.Emsg = "This " + type2 + " already exists! \n Please enter a unique " + type2 + ".";
                        else
                            ret.Emsg = ex1.ErrorCode + ": " + ex1.Message;
                        // The normal write was skipped by the exception, so the error JSON is
                        // written here.
                        page.Response.Write(ret.GetJson());
                    }
                    catch (SqlCeException ex2)
                    {
                        var type3 = "";
                        if (context.Request["type"] == "uniquewin" || (type == "mapping" && mtype == "windows"))
                        {
                            type3 = "Computer netbios name";
                        }
                        else if (context.Request["type"] == "Windows" || (type == "mapping" && mtype.Replace("\\", "") == "dom"))
                        {
                            type3 = "Domain/Workgroup";
                        }
                        else if (type == "iprange" || (type == "mapping" && mtype.Replace(" ", "") == "ipr"))
                        {
                            type3 = "IP range + credential";
                        }
                        else
                        {
                            type3 = "IP address + credential";
                        }
                        ret.Error = true;
                        // The SQL Server Compact error path uses the same labels, with its own
                        // duplicate code.
                        if (ex2.ErrorCode == -2147467259)
                            ret.Emsg = "This " + type3 + " already exists! \n Please enter a unique " + type3 + ".";
                        else
                            ret.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                        page.Response.Write(ret.GetJson());
                    }
                    catch (Exception ex3)
                    {
                        if (ex3.GetType() != typeof(CustomException))
                        {
                            ErrorLogging.LogToFile(ex3);
                        }
                        ret.Error = true;
                        ret.Emsg = ex3.Message;
                        page.Response.Write(ret.GetJson());
                    }
                }
            }
            // On postback the table is empty, because the response has already been written.
            return dt;
        }

        /// <summary>
        /// Creates a credential from the picker's quick-add fields and immediately links it to the
        /// domain, IP address or Windows computer the picker was opened for. Errors are stored in
        /// ret rather than thrown. All update items are refreshed whether or not the add succeeded.
        /// </summary>
        private static void SAddcred(ref WS.Exclude.JsReturnObject ret)
        {
            var context = HttpContext.Current;
            try
            {
                // The type defaults to 1 unless the form posts one. Form is read here because
                // Request["type"] below returns the query string value first, and that value names
                // the mapping kind.
                var type = 1;
                var username = context.Request["login"] ?? "SNMP Community String";
                var name = context.Request["name"];
                // Uses the same 100-character limit as Addcred, but the name is not trimmed here.
                if (!string.IsNullOrWhiteSpace(name) && name.Length > 100)
                    throw new CustomException("The allowed max. charachters of the name field is 100.");

                var password = context.Request["password"];
                if (context.Request.Form["type"] != null) type = int.Parse(context.Request.Form["type"]);
                var blank = 0;
                if (password == "")
                {
                    blank = 1;
                }
                var encryption = ((CredentialEncryption)context.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
                var credentialEncryptionHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
                // With the placeholder password, neither Password nor KeyHash is inserted;
                // otherwise both are.
                String sql = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType) VALUES(@login,@name,@blank,@type) ";
                if (password != "*****")
                    sql = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,KeyHash) VALUES(@login,@name,@blank, @password,@type,@hash) ";
                // Only a non-empty password is encoded. An empty one is stored as empty with Blank
                // set to 1.
                if (password != "")
                    password = encryption.EncodePassword(password);
                DB.ExecuteInsert(sql, out int credid, new IDbDataParameter[] { DB.NewDBParameter("@login", username), DB.NewDBParameter("@name", name), DB.NewDBParameter("@password", password), DB.NewDBParameter("@blank", blank), DB.NewDBParameter("@type", type), DB.NewDBParameter("@hash", (credentialEncryptionHash == null) ? DBNull.Value : credentialEncryptionHash) });
                var newid = "";
                if (context.Request["type"] == "Windows")
                {
                    // The target is the id value, or newID when id is absent. The link gets
                    // priority 500 and IsWorkgroup 0.
                    newid = context.Request["id"] ?? context.Request["newID"];
                    DB.ExecuteNonQuery("INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@DomainName,@CredID,@Priority,@IsWorkgroup)", new[] { DB.NewDBParameter("@DomainName", newid), DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@Priority", 500), DB.NewDBParameter("@IsWorkgroup", 0) });
                }
                else if (context.Request["type"] == "All")
                {
                    newid = context.Request["id"] ?? context.Request["newID"];
                    DB.ExecuteNonQuery("INSERT INTO tsysuniqueipcredentials(IPAddress, CredID, Priority) values(@IPAddress,@CredID,@Priority)", new[] { DB.NewDBParameter("@IPAddress", newid), DB.NewDBParameter("@CredID", credid), DB.NewDBParameter("@Priority", 500) });
                }
                else if (context.Request["type"] == "uniquewin")
                {
                    newid = context.Request["id"] ?? context.Request["newID"];
                    DB.ExecuteNonQuery("INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@AssetUnique,@CredID)", new[] { DB.NewDBParameter("@AssetUnique", newid), DB.NewDBParameter("@CredID", credid) });
                }

                // On success, Emsg carries this marker text while Error stays false.
                ret.Emsg = "new credential";
                // The row fields are new ID, type description, name, username and target.
                ret.AddedRows.Add(new[] { credid.ToString(), ((CredentialType)type).GetDescription(), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(username), HttpUtility.HtmlEncode(newid) });
            }
            catch (SqlException ex)
            {
                var type2 = "";
                if (context.Request["type"] == "Windows")
                {
                    type2 = "Domain/Workgroup";
                }
                else
                {
                    type2 = "IP address";
                }

                ret.Error = true;
                // A duplicate key is reported against the mapping target: Domain/Workgroup for
                // Windows and IP address for every other type.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                    ret.Emsg = "This " + type2 + " already exists! \n Please enter a unique " + type2 + ".";
                else
                    ret.Emsg = ex.ErrorCode + ": " + ex.Message;
            }
            catch (SqlCeException ex)
            {
                var type2 = "";
                if (context.Request["type"] == "Windows")
                {
                    type2 = "Domain/Workgroup";
                }
                else
                {
                    type2 = "IP address";
                }

                ret.Error = true;
                if (ex.Errors[0].NativeError == 25016)
                    ret.Emsg = "This " + type2 + " already exists! \n Please enter a unique " + type2 + ".";
                else
                    ret.Emsg = ex.ErrorCode + ": " + ex.Message;
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            // Runs after success and after failure alike.
            UpdateController.Update((UpdateItem[])Enum.GetValues(typeof(UpdateItem)));
        }

        /// <summary>
        /// Removes a whole mapping, meaning all credentials of one domain, IP address, IP range or
        /// Windows computer, chosen by the display label in type. Errors become a JSON error, and
        /// the result is written in every case.
        /// </summary>
        private static void DeleteMapping()
        {
            var context = HttpContext.Current;
            var ret = new WS.Exclude.JsReturnObject();
            try
            {
                var id = context.Request["id"];
                var mapping = context.Request["DomainName"];
                var type = context.Request["type"];

                // WindowsComputer is the starting value and is kept for the "Windows Computer"
                // case, which sets no type of its own.
                var mappingType = CredentialMappingType.WindowsComputer;

                switch (type)
                {
                    case "Workgroup or Domain":
                        DB.ExecuteNonQuery("DELETE FROM tsysDomainCredentials WHERE DomainName=@DomainName", new[] { DB.NewDBParameter("@DomainName", mapping) });
                        mappingType = CredentialMappingType.WorkgroupOrDomain;
                        break;
                    case "IP Address":
                        DB.ExecuteNonQuery("DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@IPAddress", new[] { DB.NewDBParameter("@IPAddress", mapping) });
                        mappingType = CredentialMappingType.IPAddress;
                        break;
                    case "IP Range":
                        // IP ranges are addressed by their numeric id; the other cases use the
                        // DomainName value.
                        DB.ExecuteNonQuery("DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @IPrangeID", new[] { DB.NewDBParameter("@IPrangeID", id) });
                        mappingType = CredentialMappingType.IPRange;
                        break;
                    case "Windows Computer":
                        DB.ExecuteNonQuery("DELETE FROM tsysUniqueWindowsCredentials WHERE " + " AssetUnique=@AssetUnique", new[] { DB.NewDBParameter("@AssetUnique", mapping) });
                        break;
                }

                // An unrecognized label deletes nothing in the database, yet the log entry and the
                // cache removal below still run, using the WindowsComputer type.
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted mapping: '" + id + "'. (Credential mapping)", User.Current());
                // The cache key matches the delete above: id for IP ranges, DomainName otherwise.
                CredentialMappingsController.RemoveMapping(context.Request["type"] == "IP Range" ? id : mapping, mappingType);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            context.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Imports credentials from an uploaded CSV in two passes. The first pass checks the header
        /// and validates every data row, collecting messages per row. Only when no row failed does
        /// the second pass insert all rows, creating Office 365 and Intune scanning targets as
        /// Addcred does. The result, either a count or the error list, is written as JSON after the
        /// response is cleared.
        /// </summary>
        private static void ImportCredentials()
        {
            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            // The upload comes from the page's FileText FileUpload control.
            var FileText = (FileUpload)page.FindControl("FileText");

            var ret = new WS.Exclude.JsReturnObject();

            // Clears anything already buffered, so the JSON written at the end is the whole body.
            context.Response.Clear();
            var enc = ((CredentialEncryption)context.Application["CredentialEncryption"]);
            var encryption = enc.CredentialEncryptionAlgorithm;
            var credentialEncryptionHash = enc.credentialEncryptionHash;
            // Errors are keyed by the 1-based row number in the file, counting the header, so the
            // first data row is 2.
            var errors = new Dictionary<int, List<string>>();
            var credentials = 0;
            // A missing or empty upload skips straight to the file-size message.
            if (FileText.PostedFile != null && FileText.PostedFile.ContentLength > 0)
            {
                // Only the extension is checked, case-insensitively.
                var ext = Path.GetExtension(FileText.FileName).ToLower();
                try
                {
                    if (ext != ".csv")
                    {
                        var emsg = "Only file extensions .csv are allowed.";
                        throw new CustomException(emsg);
                    }

                    // The using block disposes the upload stream once parsing is done.
                    using (var stream = FileText.PostedFile.InputStream)
                    {
                        // Each CSV line comes back as a string array, with the header first.
                        var rows = General.ParseCSV(stream);

                        // Fewer than two rows means at most a header, so there is nothing to
                        // import.
                        if (rows.Count < 2)
                            throw new CustomException("There are no valid entries in this file.");

                        var scanServers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername", new IDbDataParameter[] { });

                        // At least one scan server is needed, because every row gets a default
                        // server.
                        if (scanServers.Rows.Count == 0)
                            throw new CustomException("No scanservers found.");

                        if (rows.Count >= 2)
                        {
                            // Header names are matched by position and case-insensitively. The
                            // twelfth column, Scanserver, is required only when more than one scan
                            // server exists. A header with fewer columns throws an index error,
                            // which produces the generic could-not-process message.
                            if (rows[0][0].ToLower() != "credential name")
                                throw new CustomException("Missing column 'Credential Name'");
                            if (rows[0][1].ToLower() != "username")
                                throw new CustomException("Missing column 'Username'");
                            if (rows[0][2].ToLower() != "password")
                                throw new CustomException("Missing column 'Password'");
                            if (rows[0][3].ToLower() != "credential type")
                                throw new CustomException("Missing column 'Credential Type'");
                            if (rows[0][4].ToLower() != "authentication type (snmpv3)")
                                throw new CustomException("Missing column 'Authentication type (SNMPv3)'");
                            if (rows[0][5].ToLower() != "privacy type (snmpv3)")
                                throw new CustomException("Missing column 'Privacy type (SNMPv3)'");
                            if (rows[0][6].ToLower() != "encryption (snmpv3)")
                                throw new CustomException("Missing column 'Encryption (SNMPv3)'");
                            if (rows[0][7].ToLower() != "ssh key (ssh certificate)")
                                throw new CustomException("Missing column 'SSH Key (SSH Certificate)'");
                            if (rows[0][8].ToLower() != "api url")
                                throw new CustomException("Missing column 'API URL'");
                            if (rows[0][9].ToLower() != "azure application id")
                                throw new CustomException("Missing column 'Azure Application ID'");
                            if (rows[0][10].ToLower() != "intune application id")
                                throw new CustomException("Missing column 'Intune Application ID'");
                            if (scanServers.Rows.Count > 1 && rows[0][11].ToLower() != "scanserver")
                                throw new CustomException("Missing column 'Scanserver'");

                            // Existing names are lower-cased, and names from the file are added as
                            // they pass. Duplicates are therefore caught both against the database
                            // and within the file.
                            var credNames = DB.ExecuteDataset("SELECT Credname FROM tsysCredentials", new IDbDataParameter[] { }).AsEnumerable().Select(x => x.Field<string>("Credname").ToLower()).ToList();

                            var credentials64bit = new List<string>();
                            for (var i = 0; i < rows.Count; i++)
                            {
                                // credentials64bit is rebuilt for each row and collects that row's
                                // error messages.
                                credentials64bit = new List<string>();
                                var row = rows[i];
                                CredentialType credType;
                                try
                                {
                                    if (i == 0)
                                    {
                                        continue;
                                    }
                                    // Names are lower-cased for the duplicate check only; the
                                    // insert pass uses the original casing.
                                    var credName = row[0].Trim().ToLower();
                                    var username = row[1].Trim();
                                    var password = row[2].Trim();

                                    // An unknown type adds an error. credType then holds Windows,
                                    // and the error keeps the type-specific checks below from
                                    // running.
                                    if (!TryParseCredentialType(row[3], out credType))
                                    {
                                        credentials64bit.Add("Invalid credential type.");
                                    }

                                    //validate
                                    if (!string.IsNullOrEmpty(string.Join("", row).Trim()))
                                    {
                                        // These checks run only for rows with some content. The
                                        // cells were already indexed at the top of the try, so a
                                        // row with too few columns has thrown into the catch by
                                        // now.
                                        if (row.Length < 1 || (string.IsNullOrWhiteSpace(credName)))
                                        {
                                            credentials64bit.Add("Missing credential name.");
                                        }
                                        if (row.Length < 2 || (string.IsNullOrWhiteSpace(username)))
                                        {
                                            credentials64bit.Add("Missing username.");
                                        }
                                        if (row.Length < 3 || (string.IsNullOrWhiteSpace(password)))
                                        {
                                            credentials64bit.Add("Missing password.");
                                        }
                                    }

                                    // Type-specific checks run only when the basic checks found
                                    // nothing.
                                    if (credentials64bit.Count == 0 && row.Length > 3)
                                    {
                                        // Adding the name as soon as it passes means a later row
                                        // with the same name, in any casing, is flagged.
                                        if (credNames.Contains(credName))
                                        {
                                            credentials64bit.Add("Credential name already in use.");
                                        }
                                        else
                                        {
                                            credNames.Add(credName);
                                        }
                                        if (credType == CredentialType.SNMPv3)
                                        {
                                            // The auth type and the privacy type are both passed
                                            // whole and lower-cased.
                                            var authType = row[4].ToLower();
                                            var privacyType = row[5].ToLower();

                                            // flags is zero only when neither value matches a
                                            // known name; a known privacy type alone makes it
                                            // non-zero.
                                            var flags = GetSnmpv3Flags(authType, privacyType);
                                            if (flags == 0)
                                                credentials64bit.Add("No flags, or an incorrect number of flags have been set.");

                                        }
                                        if (credType == CredentialType.SSHCertificate)
                                        {
                                            // SSH certificates need a key in the eighth column.
                                            // Every other type is checked for a password instead.
                                            if (String.IsNullOrWhiteSpace(row[7]))
                                            {
                                                credentials64bit.Add("No SSHKey has been provided.");
                                            }

                                        }
                                        else if (string.IsNullOrWhiteSpace(password))
                                        {
                                            credentials64bit.Add("Password is missing.");
                                        }

                                        // SNMP rows are the only type allowed an empty username in
                                        // this check.
                                        if (string.IsNullOrWhiteSpace(credName) || (string.IsNullOrWhiteSpace(username) && credType != CredentialType.SNMP))
                                        {
                                            credentials64bit.Add("Information is missing.");
                                        }

                                        if (credType == CredentialType.Azure)
                                        {
                                            // For Azure, the tenth column holds the application ID
                                            // and the username must be the directory ID as a GUID.
                                            // The username check runs only when an application ID
                                            // is present.
                                            var applicationId = row[9].Trim();

                                            if (string.IsNullOrEmpty(applicationId))
                                            {
                                                credentials64bit.Add("Missing Application ID for Azure credential.");
                                            }
                                            else
                                            {
                                                if (!Guid.TryParse(applicationId, out Guid id))
                                                {
                                                    credentials64bit.Add("The Azure Application ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).");
                                                }
                                                if (!Guid.TryParse(username, out Guid tenantId))
                                                {
                                                    credentials64bit.Add("The Azure username is the directory ID and must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).");
                                                }
                                            }
                                        }

                                        if (credType == CredentialType.Intune)
                                        {
                                            // Intune reads its application ID from the eleventh
                                            // column and requires an email address as the
                                            // username, checked only when the ID is present.
                                            var applicationId = row[10].Trim();

                                            if (string.IsNullOrEmpty(applicationId))
                                            {
                                                credentials64bit.Add("Missing Application ID for Intune credential.");
                                            }
                                            else
                                            {
                                                if (!Guid.TryParse(applicationId, out Guid id))
                                                {
                                                    credentials64bit.Add("The Intune Application ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).");
                                                }

                                                if (!General.IsValidEmail(username))
                                                {
                                                    credentials64bit.Add("The Intune username must be an email address.");
                                                }


                                            }
                                        }

                                        // Office 365 rows name a scan server only when there is
                                        // more than one. The trimmed name must match a Servername
                                        // exactly.
                                        if (credType == CredentialType.Office365 && scanServers.Rows.Count > 1)
                                        {
                                            var scanServerName = row[11];
                                            if (string.IsNullOrEmpty(row[11]))
                                            {
                                                credentials64bit.Add("Office 365 requires a scanserver to be set.");
                                            }
                                            else if (scanServers.AsEnumerable().All(x => x.Field<string>("Servername") != scanServerName.Trim()))
                                                credentials64bit.Add("Invalid scanserver '" + scanServerName.Trim() + "'.");
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any exception during the checks, such as an index error from
                                    // a short row, becomes that row's message instead of stopping
                                    // the import.
                                    credentials64bit.Add(e.Message);
                                }

                                if (credentials64bit.Count > 0)
                                {
                                    // Only rows with at least one message are recorded, keyed by
                                    // their 1-based line number.
                                    errors.Add(i + 1, credentials64bit);
                                }
                            }
                        }

                        // Inserting starts only when no row recorded an error.
                        if (errors.Count == 0)
                        {
                            var line = 0;
                            foreach (var row in rows)
                            {
                                line++;
                                if (line == 1)
                                {
                                    continue;
                                }
                                // Rows with no content are skipped.
                                if (string.IsNullOrEmpty(string.Join("", row).Trim()))
                                {
                                    continue;
                                }
                                // The response row has six slots; indexes 0, 1, 2 and 4 are filled
                                // below, while 3 and 5 stay null.
                                var trueFile = new string[6];
                                var credName = row[0].Trim();
                                var username = row[1].Trim();
                                var password = row[2].Trim();
                                var flags = 0;
                                var password2 = "";
                                var sskKey = "";
                                var blank = false;
                                var applicationId = "";
                                var intuneApplicationId = "";
                                // Each row starts with the first scan server by name; Office 365
                                // rows may override it below.
                                var scanningServer = scanServers.Rows[0]["Servername"].ToString();
                                // The result is not checked again, because the first pass already
                                // rejected unknown types.
                                TryParseCredentialType(row[3], out var credType);

                                if (credType == CredentialType.SNMPv3)
                                {
                                    var authType = row[4].Trim().ToLower();
                                    var privacyType = row[5].Trim().ToLower();

                                    // Uses the same mapping as validation, but here both values
                                    // are trimmed first. The SNMPv3 key in the seventh column is
                                    // encoded as read.
                                    flags = GetSnmpv3Flags(authType, privacyType);
                                    password2 = encryption.EncodePassword(row[6]);

                                }
                                if (credType == CredentialType.SSHCertificate)
                                {
                                    var SSHKey = row[7].Trim();
                                    if (!string.IsNullOrWhiteSpace(SSHKey))
                                    {
                                        // Unlike in Addcred, an imported SSH key passes through
                                        // EncodePassword before storage.
                                        sskKey = encryption.EncodePassword(SSHKey);
                                    }

                                }
                                if (!string.IsNullOrWhiteSpace(password))
                                {
                                    // The cell is encoded as read, without the trim used for the
                                    // emptiness test.
                                    password = encryption.EncodePassword(row[2]);
                                }
                                else
                                {
                                    blank = true;
                                }
                                if (credType == CredentialType.Azure)
                                {
                                    var azureApplicationId = row[9].Trim();
                                    if (!String.IsNullOrWhiteSpace(azureApplicationId))
                                    {
                                        applicationId = azureApplicationId;
                                    }
                                }
                                if (credType == CredentialType.Intune)
                                {
                                    var intuneApplicationIdRow = row[10].Trim();
                                    if (!String.IsNullOrWhiteSpace(intuneApplicationIdRow))
                                    {
                                        intuneApplicationId = intuneApplicationIdRow;
                                    }
                                }
                                if (credType == CredentialType.Office365 && scanServers.Rows.Count > 1)
                                {
                                    scanningServer = row[11].Trim();
                                }
                                // Every row uses the same full INSERT; columns that do not apply
                                // get 0, an empty string or NULL.
                                var sql = "INSERT INTO tsysCredentials(Credname,Username,Password,Credtype,Blank,Flags,Password2,SSHKey,KeyHash,AzureApplicationID,IntuneApplicationID) VALUES(@Credname,@Username,@Password,@Credtype,@Blank,@Flags,@Password2,@SSHKey,@KeyHash,@AzureApplicationID,@IntuneApplicationID)";
                                DB.ExecuteInsert(sql, out int credid, new IDbDataParameter[]{
                                DB.NewDBParameter("@Credname", credName),
                                DB.NewDBParameter("@Username", username),
                                DB.NewDBParameter("@Password", password),
                                DB.NewDBParameter("@Credtype", (int)credType),
                                DB.NewDBParameter("@Blank", (blank) ? 1 : 0),
                                DB.NewDBParameter("@Flags", flags),
                                DB.NewDBParameter("@Password2", password2),
                                DB.NewDBParameter("@SSHKey", sskKey),
                                DB.NewDBParameter("@KeyHash", (credentialEncryptionHash == null) ? DBNull.Value : credentialEncryptionHash),
                                DB.NewDBParameter("@AzureApplicationID", !String.IsNullOrWhiteSpace(applicationId) ? applicationId : DBNull.Value),
                                DB.NewDBParameter("@IntuneApplicationID", !String.IsNullOrWhiteSpace(intuneApplicationId) ? intuneApplicationId : DBNull.Value)
                            });


                                if (credType == CredentialType.Office365)
                                {
                                    // Office 365 rows get a new enabled target described as
                                    // "Office 365", set to scan now on the default schedule, with
                                    // the credential at priority 1.
                                    var scanningTargetId = Controllers.Office365.Office365ScanningTargetController.AddScanningTarget(new Models.Office365.Office365ScanningTarget()
                                    {
                                        Description = "Office 365",
                                        Enabled = true,
                                        ScanNow = true,
                                        Schedule = General.CreateDefaultScanSchedule(),
                                        Servername = scanningServer
                                    });

                                    if (scanningTargetId > 0)
                                    {
                                        Controllers.Office365.Office365ScanningTargetController.AddCredential(scanningTargetId, credid, 1);
                                        UpdateController.Update(UpdateItem.Office365ScanningTargets);
                                        LoggingController.InsertLogItem(LogAction.Added, "Added Office 365 scanning target. (Scanning targets)", User.Current());
                                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, scanningTargetId.ToString());
                                    }
                                }
                                else if (credType == CredentialType.Intune)
                                {
                                    var scanningTarget = new Models.Intune.IntuneScanningTarget
                                    {
                                        Description = "Intune",
                                        Enabled = true,
                                        ScanNow = true,
                                        Schedule = General.CreateDefaultScanSchedule(),
                                        Servername = scanningServer,
                                    };
                                    // Intune targets are created through the shared repository
                                    // directly, not through IntuneConfigController as in Addcred.
                                    var scanningTargetId = _scanningTargetRepository.AddIntuneScanningTarget(scanningTarget);
                                    if (scanningTargetId > 0)
                                    {
                                        _scanningTargetRepository.AddIntuneCredentialToScanningTarget(scanningTargetId, credid, 1);
                                        UpdateController.Update(UpdateItem.IntuneScanningTargets);
                                        LoggingController.InsertLogItem(LogAction.Added, "Added Intune scanning target. (Scanning targets)", User.Current());
                                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, scanningTargetId.ToString());
                                    }
                                }


                                //save to trueFile.
                                trueFile[0] = HttpUtility.HtmlEncode(credType.GetDescription());
                                trueFile[1] = HttpUtility.HtmlEncode(credName);
                                trueFile[2] = HttpUtility.HtmlEncode(username);
                                trueFile[4] = credid.ToString();
                                ret.AddedRows.Add(trueFile);
                                // Counts the inserted rows for the success message.
                                credentials++;
                            }
                            if (credentials > 0)
                            {
                                LoggingController.InsertLogItem(LogAction.Changed, "Imported credentials from file '" + FileText.FileName + "'. (Credentials)", User.Current());
                                // On success, Emsg carries the number of imported credentials as
                                // text and Error stays false.
                                ret.Emsg = credentials.ToString();
                            }
                            else
                            {
                                ret.Error = true;
                                ret.Emsg = "No valid rows detected.";
                            }
                        }
                        else
                        {
                            ret.Error = true;
                            ret.Emsg = "The following rows gave an error:<br/><br/>";
                            foreach (var error in errors)
                            {
                                // Each failing row adds a line such as "<br/>3: Missing username.
                                // Missing password.", with several messages for one row joined by
                                // spaces.
                                ret.Emsg += "<br/>" + error.Key + ": " + string.Join(" ", error.Value);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ret.Error = true;
                    ret.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries.";
                    // A CustomException replaces the generic text with its own message, prefixed
                    // by <br/>. Anything else keeps the generic text and is logged.
                    if (ex.GetType() == typeof(CustomException))
                    {
                        ret.Emsg = "<br/>" + ex.Message;
                    }
                    else
                    {
                        ErrorLogging.LogToFile(ex);
                    }
                }
            }
            else
            {
                ret.Error = true;
                // Shown for a missing or zero-length upload, with the limit read from application
                // state.
                ret.Emsg = "Filesize has to be between 0MB and " + context.Application["MaxFileSize"] + "MB.";
            }
            context.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Maps lower-case SNMPv3 names to the values Addcred uses. md5 adds 1 and sha1 adds 2;
        /// none, des, aes128, aes192, aes256 and tripledes add 16, 32, 48, 64, 80 and 96. For
        /// example, "sha1" with "aes256" gives 82. Unmatched names add nothing, and no trimming or
        /// case folding happens here.
        /// </summary>
        private static int GetSnmpv3Flags(string authenticationType, string privacyType)
        {
            var flags = 0;
            //--authType
            switch (authenticationType)
            {
                case "md5":
                    flags++;
                    break;
                case "sha1":
                    flags += 2;
                    break;
            }

            //--privacy type
            switch (privacyType)
            {
                case "none":
                    flags += 16;
                    break;
                case "des":
                    flags += 32;
                    break;
                case "aes128":
                    flags += 48;
                    break;
                case "aes192":
                    flags += 64;
                    break;
                case "aes256":
                    flags += 80;
                    break;
                case "tripledes":
                    flags += 96;
                    break;

            }
            return flags;
        }

        /// <summary>
        /// Parses the credential type column by its trimmed, case-insensitive name, treating null
        /// as empty. Both "snmp (v3)" and "snmp(v3)" mean SNMPv3. Anything else returns false and
        /// sets Windows, so callers must check the result before relying on the value.
        /// </summary>
        private static bool TryParseCredentialType(string str, out CredentialType credentialType)
        {
            switch ((str ?? "").Trim().ToLower())
            {
                case "windows":
                    credentialType = CredentialType.Windows;
                    return true;
                case "snmp":
                    credentialType = CredentialType.SNMP;
                    return true;
                case "ssh":
                    credentialType = CredentialType.SSH;
                    return true;
                case "vmware":
                    credentialType = CredentialType.VMware;
                    return true;
                case "snmp (v3)":
                    credentialType = CredentialType.SNMPv3;
                    return true;
                case "snmp(v3)":
                    credentialType = CredentialType.SNMPv3;
                    return true;
                case "ssh certificate":
                    credentialType = CredentialType.SSHCertificate;
                    return true;
                case "vcenter":
                    credentialType = CredentialType.VCenter;
                    return true;
                case "citrix":
                    credentialType = CredentialType.Citrix;
                    return true;
                case "docker":
                    credentialType = CredentialType.Docker;
                    return true;
                case "aws":
                    credentialType = CredentialType.AWS;
                    return true;
                case "azure":
                    credentialType = CredentialType.Azure;
                    return true;
                case "office 365":
                    credentialType = CredentialType.Office365;
                    return true;
                case "intune":
                    credentialType = CredentialType.Intune;
                    return true;
                default:
                    credentialType = CredentialType.Windows;
                    return false;
            }
        }
    }
}
