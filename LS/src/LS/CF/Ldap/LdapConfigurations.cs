using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Exceptions;
using LS.Models;
using LS.Models.ViewModels;
using LS.WS.Exclude;

namespace LS.CF.Ldap
{
    /// <summary>
    /// Scanning/ScanningMethods/LdapConfigurations.aspx: the LDAP(S) configurations of the domains, with the statuses the
    /// scan server of the Server request value found. The column filters are read under their input ids, and the one that
    /// had the focus under "selected".
    /// </summary>
    public static class LdapConfigurations
    {
        public static LdapConfigurationsViewModel Load()
        {
            User.Current().CheckRoleRedirect(Permission.ScanServerSettings);
            HttpRequest request = HttpContext.Current.Request;
            var model = new LdapConfigurationsViewModel
            {
                ServerNames = ScanServers(),
                Selected = request["selected"],
                Description = request["ldapConfigurationsDescriptionFilter"],
                Dns = request["ldapConfigurationsDnsFilter"],
                Netbios = request["ldapConfigurationsNetbiosFilter"],
                Ldap = request["ldapConfigurationsLdapFilter"],
                Ldaps = request["ldapConfigurationsLdapsFilter"]
            };
            model.Configurations = Read(null, request["Server"]).Where(c => Matches(c.Description, model.Description) && Matches(c.GetDns(), model.Dns)
                && Matches(c.GetNetbios(), model.Netbios) && Matches(c.GetLdap(), model.Ldap) && Matches(c.GetLdaps(), model.Ldaps)).ToList();
            return model;
        }

        private static bool Matches(string value, string filter)
        {
            return string.IsNullOrEmpty(filter) || (value ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static List<string> ScanServers()
        {
            return DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername").AsEnumerable().Select(r => r["Servername"].ToString()).ToList();
        }

        /// <summary>The configurations (or the one of ldapId), each with its servers and the statuses of serverName's test.</summary>
        internal static List<LdapConfiguration> Read(int? ldapId, string serverName)
        {
            var configurations = new List<LdapConfiguration>();
            string where = ldapId.HasValue ? " WHERE LdapId = @ldapid" : "";
            foreach (DataRow row in DB.ExecuteDataset("SELECT LdapId, Description, Dns, Netbios, LdapPort, LdapsPort FROM tblADLDAPConfiguration" + where + " ORDER BY Dns, Netbios",
                DB.NewDBParameter("@ldapid", ldapId ?? 0)).Rows)
            {
                configurations.Add(new LdapConfiguration
                {
                    LdapId = (int)row["LdapId"], Description = Utils.FixDbNull<string>(row["Description"]), Dns = Utils.FixDbNull<string>(row["Dns"]),
                    Netbios = Utils.FixDbNull<string>(row["Netbios"]), LdapPort = Utils.FixDbNull<int?>(row["LdapPort"]), LdapsPort = Utils.FixDbNull<int?>(row["LdapsPort"])
                });
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT LdapId, ServerName, LdapStatus, LdapError, LdapsStatus, LdapsError, LastStatusCheck FROM tblADLDAPConfigurationServer ORDER BY ServerName").Rows)
            {
                LdapConfiguration configuration = configurations.FirstOrDefault(c => c.LdapId == (int)row["LdapId"]);
                if (configuration == null)
                    continue;
                configuration.ServerNames.Add(row["ServerName"].ToString());
                if (string.Equals(row["ServerName"].ToString(), serverName, StringComparison.OrdinalIgnoreCase))
                {
                    configuration.LdapStatus = (int)row["LdapStatus"];
                    configuration.LdapError = Utils.FixDbNull<string>(row["LdapError"]);
                    configuration.LdapsStatus = (int)row["LdapsStatus"];
                    configuration.LdapsError = Utils.FixDbNull<string>(row["LdapsError"]);
                    configuration.LastStatusCheck = Utils.FixDbNull<DateTime?>(row["LastStatusCheck"]);
                }
            }
            return configurations;
        }
    }

    /// <summary>
    /// Scanning/ScanningMethods/LdapConfigurationsActions.aspx: its add, edit and delete dialogs (the configuration of the
    /// ldapid request value, as the list's rows carry it) and, when a dialog's form is posted, the save (editldapid: 0 adds)
    /// or the delete (delldapid), answered as the console's other dialogs are (JsReturnObject). A saved configuration waits
    /// as not tested on its scan servers (the "server" + name fields checked), which the scanning service tests.
    /// </summary>
    public static class LdapConfigurationsActions
    {
        public static void Load(ref LdapConfiguration configuration, ref IEnumerable<string> asServerNames)
        {
            User.Current().CheckRoleRedirect(Permission.ScanServerSettings);
            HttpContext context = HttpContext.Current;
            asServerNames = LdapConfigurations.ScanServers();
            if (context.Request.HttpMethod != "POST")
            {
                int ldapId;
                if (int.TryParse(context.Request["ldapid"], out ldapId))
                    configuration = LdapConfigurations.Read(ldapId, context.Request["Servername"]).FirstOrDefault() ?? configuration;
                return;
            }

            var reply = new JsReturnObject();
            try
            {
                if (context.Request.Form["delldapid"] != null)
                    Delete(int.Parse(context.Request.Form["delldapid"]));
                else if (context.Request.Form["editldapid"] != null)
                    reply.AddedRows.Add(Save(context.Request.Form, asServerNames).ToString());
            }
            catch (Exception ex)
            {
                if (!(ex is CustomException))
                    ErrorLogging.LogToFile(ex, "");
                reply.Error = true;
                reply.Emsg = ex.Message;
            }
            context.Response.Write(reply.GetJson());
        }

        private static void Delete(int ldapId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblADLDAPConfigurationServer WHERE LdapId = @ldapid", DB.NewDBParameter("@ldapid", ldapId));
            DB.ExecuteNonQuery("DELETE FROM tblADLDAPConfiguration WHERE LdapId = @ldapid", DB.NewDBParameter("@ldapid", ldapId));
        }

        private static int Save(System.Collections.Specialized.NameValueCollection form, IEnumerable<string> serverNames)
        {
            int ldapId = int.Parse(form["editldapid"]);
            LdapConfiguration existing = ldapId > 0 ? LdapConfigurations.Read(ldapId, null).FirstOrDefault() : null;
            if (ldapId > 0 && existing == null)
                throw new CustomException("This LDAP(S) configuration no longer exists.");
            bool allDomains = existing != null && string.IsNullOrEmpty(existing.Dns) && string.IsNullOrEmpty(existing.Netbios);
            string dns = allDomains ? null : (form["ldapConfigDns"] ?? "").Trim();
            string netbios = allDomains ? null : (form["ldapConfigNetbios"] ?? "").Trim();
            if (!allDomains && (dns == "" || netbios == ""))
                throw new CustomException("Fill in the domain's DNS and NetBIOS names.");
            int? ldapPort = Port(form, "ldapConfigLdapEnabled", "ldapConfigLdapPort");
            int? ldapsPort = Port(form, "ldapConfigLdapsEnabled", "ldapConfigLdapsPort");
            IDbDataParameter[] values =
            {
                DB.NewDBParameter("@description", allDomains ? existing.Description : form["ldapConfigDescription"] ?? ""), DB.NewDBParameter("@dns", (object)dns ?? DBNull.Value),
                DB.NewDBParameter("@netbios", (object)netbios ?? DBNull.Value), DB.NewDBParameter("@ldapport", (object)ldapPort ?? DBNull.Value),
                DB.NewDBParameter("@ldapsport", (object)ldapsPort ?? DBNull.Value), DB.NewDBParameter("@ldapid", ldapId)
            };
            if (ldapId == 0)
                DB.ExecuteInsert("INSERT INTO tblADLDAPConfiguration (Description, Dns, Netbios, LdapPort, LdapsPort, LastChanged) VALUES (@description, @dns, @netbios, @ldapport, @ldapsport, GETDATE())", out ldapId, values);
            else
                DB.ExecuteNonQuery("UPDATE tblADLDAPConfiguration SET Description = @description, Dns = @dns, Netbios = @netbios, LdapPort = @ldapport, LdapsPort = @ldapsport, LastChanged = GETDATE() WHERE LdapId = @ldapid", values);

            // The configuration of all domains keeps its servers; another one is used by the servers checked.
            List<string> servers = allDomains ? existing.ServerNames : serverNames.Where(s => form["server" + s] == "on").ToList();
            DB.ExecuteNonQuery("DELETE FROM tblADLDAPConfigurationServer WHERE LdapId = @ldapid", DB.NewDBParameter("@ldapid", ldapId));
            foreach (string server in servers)
                DB.ExecuteNonQuery("INSERT INTO tblADLDAPConfigurationServer (LdapId, ServerName, LdapStatus, LdapsStatus) VALUES (@ldapid, @server, @status, @status)",
                    DB.NewDBParameter("@ldapid", ldapId), DB.NewDBParameter("@server", server), DB.NewDBParameter("@status", (int)LdapConfigurationStatus.NotTested));
            return ldapId;
        }

        private static int? Port(System.Collections.Specialized.NameValueCollection form, string enabled, string port)
        {
            if (form[enabled] != "on")
                return null;
            int number;
            if (!int.TryParse(form[port], out number) || number < 1 || number > 65535)
                throw new CustomException("Fill in a port number from 1 to 65535.");
            return number;
        }
    }
}
