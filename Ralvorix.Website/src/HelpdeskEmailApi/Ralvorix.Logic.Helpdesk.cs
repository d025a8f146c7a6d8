// The helpdesk mail logic that 066's HelpdeskEmailActions.aspx.PageMethods.cs (the helpdesk mail page's page methods) calls: the
// SMTP and IMAP configurations (table emailaccount, one row per protocol,
// which the page's DisableEmailProtocol/MoveEmailProtocol delete and reorder), the IMAP defaults and conditions, and
// the mail rules (emailrule); parameterised statements on the console's tables (Database/Ralvorix.sql).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using Ralvorix.API.Clients;
using Clients = Ralvorix.API.Clients.Resources.HelpdeskEmailActions;

namespace Ralvorix.Logic.Helpdesk
{
    public static class ConfigureSmtpData
    {
        /// <summary>
        /// Stores a protocol configuration: a new row last in order (id 0 or less), else the row id. The secrets are
        /// stored encrypted with the key hash; an empty one keeps the stored one (a new row stores it empty).
        /// Answers the row's id.
        /// </summary>
        internal static string Save(int id, bool incoming, Dictionary<string, object> values, params string[] secrets)
        {
            foreach (string secret in secrets)
            {
                string plain = values[secret] as string;
                if (string.IsNullOrEmpty(plain))
                {
                    values.Remove(secret);
                }
                else
                {
                    values[secret] = LS.CF.HelpdeskEmailActions.EncryptSecret(plain, out int? keyHash);
                    values["passwordkeyhash"] = keyHash;
                }
            }
            values["incoming"] = incoming;
            values["lastchangedby"] = GetCurrentUserResult.UserId;
            var parameters = values.Select(v => DB.NewDBParameter("@" + v.Key, v.Value ?? DBNull.Value)).ToList();
            parameters.Add(DB.NewDBParameter("@id", id));
            string columns = string.Join(", ", values.Keys.Where(k => k != "lastchangedby"));
            if (id > 0)
            {
                DB.ExecuteNonQuery(Clients.Update("emailaccount", columns), parameters.ToArray());
                return id.ToString();
            }
            DB.ExecuteInsert(Clients.Insert("emailaccount", columns), out int newId, parameters.ToArray());
            return newId.ToString();
        }

        public static string ConfigureSMTP(int id, int ssl, int protocol, string Auth, string username, string accessToken, string refreshToken, string password, string mailserver, int port, string emailname, string email, string signature, string footer, string alias, int recipientteam, string recipientcustomfield, string teams, string useHtml, string authentication, string clientId,
                string clientSecret, string tenantId, int authType, string fromEmail, bool disableSendingOauth, bool defaultLicGroup, string sendAsEmail, string sendAsName)
        {
            return Save(id, false, new Dictionary<string, object> {
                { "ssl", ssl }, { "protocol", protocol }, { "auth", Auth }, { "username", username }, { "accesstoken", accessToken },
                { "refreshtoken", refreshToken }, { "password", password }, { "mailserver", mailserver }, { "port", port },
                { "emailname", emailname }, { "email", email }, { "signature", signature }, { "footer", footer }, { "alias", alias },
                { "recipientteam", recipientteam }, { "recipientcustomfield", recipientcustomfield }, { "teams", teams },
                { "usehtml", useHtml }, { "authentication", authentication }, { "clientid", clientId }, { "clientsecret", clientSecret },
                { "tenantid", tenantId }, { "authtype", authType }, { "fromemail", fromEmail }, { "disablesendingoauth", disableSendingOauth },
                { "defaultlicgroup", defaultLicGroup }, { "sendasemail", sendAsEmail }, { "sendasname", sendAsName } },
                "password", "clientsecret");
        }
    }

    public static class ConfigureImapData
    {
        public static string ConfigureIMAP(int id, int ssl, int validate, int protocol, string Auth, string username, string accessToken, string refreshToken, string password, string mailserver, int port, int onlyaccept, string active, int maxemailage, string move, string optional, int movetype, string movemailbox, int workingmovemailbox, int unreadmessages, int updateticket, string inboxFolder, bool disableReceivingOauth, string servicePassword, int priority, int skipreceivelimit, string startDate, bool defaultLicGroup)
        {
            return ConfigureSmtpData.Save(id, true, new Dictionary<string, object> {
                { "ssl", ssl }, { "validate", validate }, { "protocol", protocol }, { "auth", Auth }, { "username", username },
                { "accesstoken", accessToken }, { "refreshtoken", refreshToken }, { "password", password }, { "mailserver", mailserver },
                { "port", port }, { "onlyaccept", onlyaccept }, { "active", active }, { "maxemailage", maxemailage }, { "move", move },
                { "optional", optional }, { "movetype", movetype }, { "movemailbox", movemailbox }, { "workingmovemailbox", workingmovemailbox },
                { "unreadmessages", unreadmessages }, { "updateticket", updateticket }, { "inboxfolder", inboxFolder },
                { "disablereceivingoauth", disableReceivingOauth }, { "servicepassword", servicePassword }, { "priority", priority },
                { "skipreceivelimit", skipreceivelimit }, { "startdate", startDate }, { "defaultlicgroup", defaultLicGroup } },
                "password", "servicepassword");
        }

        /// <summary>Sets one default (key) of the tickets the IMAP account id creates, for the given types, states and priorities.</summary>
        public static string ConfigureIMAPDefaults(int id, string key, string value, string types, string states, string priorities, bool disableMsGraphIMAP)
        {
            DB.ExecuteNonQuery(@"DELETE FROM emailaccountdefaults WHERE emailaccountid = @id AND defaultkey = @key;
                INSERT INTO emailaccountdefaults (emailaccountid, defaultkey, value, types, states, priorities) VALUES (@id, @key, @value, @types, @states, @priorities);
                UPDATE emailaccount SET disablemsgraphimap = @disable, lastchanged = GETDATE() WHERE id = @id",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@key", key), DB.NewDBParameter("@value", (object)value ?? DBNull.Value),
                DB.NewDBParameter("@types", (object)types ?? DBNull.Value), DB.NewDBParameter("@states", (object)states ?? DBNull.Value),
                DB.NewDBParameter("@priorities", (object)priorities ?? DBNull.Value), DB.NewDBParameter("@disable", disableMsGraphIMAP));
            return "";
        }

        public static string ClearIMAPDefaults(int id)
        {
            DB.ExecuteNonQuery("DELETE FROM emailaccountdefaults WHERE emailaccountid = @id", DB.NewDBParameter("@id", id));
            return "";
        }

        /// <summary>The filter lists account ids (comma-separated): the first one's defaults replace the others'.</summary>
        public static string ApplyIMAPDefaults(string filter)
        {
            int[] ids = (filter ?? "").Split(',').Select(s => int.TryParse(s.Trim(), out int i) ? i : 0).Where(i => i > 0).ToArray();
            foreach (int target in ids.Skip(1))
            {
                DB.ExecuteNonQuery(@"DELETE FROM emailaccountdefaults WHERE emailaccountid = @target;
                    INSERT INTO emailaccountdefaults (emailaccountid, defaultkey, value, types, states, priorities)
                    SELECT @target, defaultkey, value, types, states, priorities FROM emailaccountdefaults WHERE emailaccountid = @source",
                    DB.NewDBParameter("@target", target), DB.NewDBParameter("@source", ids[0]));
            }
            return "";
        }

        /// <summary>The conditions (the page's JSON) a mail must meet for the IMAP account id to take it.</summary>
        public static string ConfigureIMAPConditions(int id, string conditions)
        {
            DB.ExecuteNonQuery("UPDATE emailaccount SET conditions = @conditions, lastchanged = GETDATE() WHERE id = @id",
                DB.NewDBParameter("@conditions", (object)conditions ?? DBNull.Value), DB.NewDBParameter("@id", id));
            return "";
        }
    }

    /// <summary>The mail rules: each row the page's posted values (its JSON), in order.</summary>
    public static class HelpdeskEmailRuleData
    {
        private static IDbDataParameter[] Parameters(int id, string values)
        {
            return new[] { DB.NewDBParameter("@id", id), DB.NewDBParameter("@ruledata", (object)values ?? DBNull.Value),
                DB.NewDBParameter("@lastchangedby", GetCurrentUserResult.UserId) };
        }

        /// <summary>Answers the new rule's id.</summary>
        public static string AddRule(string values)
        {
            DB.ExecuteInsert(Clients.Insert("emailrule", "ruledata"), out int id, Parameters(0, values));
            return id.ToString();
        }

        public static string EditRule(int ruleid, string values)
        {
            DB.ExecuteNonQuery(Clients.Update("emailrule", "ruledata"), Parameters(ruleid, values));
            return "";
        }

        public static string DeleteRule(int ruleid)
        {
            DB.ExecuteNonQuery("UPDATE emailrule SET deleted = 1 WHERE id = @id", DB.NewDBParameter("@id", ruleid));
            return "";
        }

        /// <summary>Puts the rule at the position (numbered by 1000, as the templates and close rules are).</summary>
        public static string MoveRule(int ruleid, int position)
        {
            DB.ExecuteNonQuery("UPDATE emailrule SET order_ = @position WHERE id = @id",
                DB.NewDBParameter("@position", position * 1000), DB.NewDBParameter("@id", ruleid));
            return "";
        }
    }
}
