/*
 * Exposes static page methods that page script calls to set up helpdesk email accounts,
 * conditions, rules, notification templates and automatic-close rules. SMTP, IMAP and rule calls
 * pass their arguments unchanged to ConfigureSmtpData, ConfigureImapData and
 * HelpdeskEmailRuleData. Template and automatic-close adds and edits copy their arguments into
 * request DTOs and send them to HelpdeskEmailActions.Instance with the current user's id.
 * Reorders, deletes and state changes write SQL directly. The template methods share the
 * template.succeeded column: moves set it to null and back to true, and the duplicate checks look
 * for rows in those states.
 */
using System;
using System.DirectoryServices;
using System.Security.Principal;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.Configuration;
using System.Web.Services;
using System.Data.SqlClient;
using Ralvorix.API.Clients;
using Ralvorix.API.Clients.DataTransferObjects.EmailTemplate;
using Ralvorix.API.Clients.DataTransferObjects.HelpdeskEmail;
using Ralvorix.API.Clients.Models.EmailTemplate;
using Ralvorix.API.Clients.Resources;
using Ralvorix.Logic.Helpdesk;
using Ralvorix.Misc;
using NPoco;
using Ralvorix.Entities.HelpdeskEmail;

public partial class configuration_HelpdeskEmail_HelpdeskEmailActions
{
    /// <summary>
    /// Page-script entry point for outgoing mail settings. It hands every argument to
    /// ConfigureSmtpData in the same order and returns that call's string unchanged.
    /// </summary>
    [WebMethod]
    public static string ConfigureSMTP(int id, int ssl, int protocol, string Auth, string username, string accessToken, string refreshToken, string password, string mailserver, int port, string emailname, string email, string signature, string footer, string alias, int recipientteam, string recipientcustomfield, string teams, string useHtml, string authentication, string clientId,
                string clientSecret, string tenantId, int authType, string fromEmail, bool disableSendingOauth)
    {
        // The three trailing arguments are fixed here (false, "", ""), so this page method cannot
        // set them.
        return ConfigureSmtpData.ConfigureSMTP(id, ssl, protocol, Auth, username, accessToken, refreshToken, password, mailserver, port, emailname, email, signature, footer, alias, recipientteam, recipientcustomfield, teams, useHtml, authentication, clientId,
                clientSecret, tenantId, authType, fromEmail, disableSendingOauth, false,"","");
    }

    /// <summary>
    /// Overload without the [WebMethod] attribute, for server-side callers. It forwards to the page
    /// method below with defaultLicGroup set to false, so both overloads reach ConfigureImapData
    /// through a single path.
    /// </summary>
    public static string ConfigureIMAP(int id, int ssl, int validate, int protocol, string Auth, string username, string accessToken, string refreshToken, string password, string mailserver, int port, int onlyaccept, string active, int maxemailage, string move, string optional, int movetype, string movemailbox, int workingmovemailbox, int unreadmessages, int updateticket, string inboxFolder, bool disableReceivingOauth, string servicePassword, int priority, int skipreceivelimit, string startDate)
    {
        return ConfigureIMAP(id, ssl, validate, protocol, Auth, username, accessToken, refreshToken, password, mailserver, port, onlyaccept, active, maxemailage, move, optional, movetype,
            movemailbox, workingmovemailbox, unreadmessages, updateticket, inboxFolder, disableReceivingOauth, servicePassword, priority, skipreceivelimit, startDate, false);
    }

    /// <summary>
    /// Page-script entry point for incoming mail settings, including the defaultLicGroup flag. The
    /// result string comes from ConfigureImapData unchanged.
    /// </summary>
    [WebMethod]
    public static string ConfigureIMAP(int id, int ssl, int validate, int protocol, string Auth, string username, string accessToken, string refreshToken, string password, string mailserver, int port, int onlyaccept, string active, int maxemailage, string move, string optional, int movetype, string movemailbox, int workingmovemailbox, int unreadmessages, int updateticket, string inboxFolder, bool disableReceivingOauth, string servicePassword, int priority, int skipreceivelimit, string startDate, bool defaultLicGroup)
    {
        return ConfigureImapData.ConfigureIMAP(id, ssl, validate, protocol, Auth, username, accessToken, refreshToken, password, mailserver, port, onlyaccept, active, maxemailage, move, optional, movetype,
            movemailbox, workingmovemailbox, unreadmessages, updateticket, inboxFolder, disableReceivingOauth, servicePassword, priority, skipreceivelimit, startDate, defaultLicGroup);
    }
    
    [WebMethod]
    public static string ConfigureIMAPDefaults(int id, string key, string value, string types, string states, string priorities, bool disableMsGraphIMAP)
    {
        return ConfigureImapData.ConfigureIMAPDefaults(id, key, value, types, states, priorities, disableMsGraphIMAP);
    }

    [WebMethod]
    public static string ClearIMAPDefaults(int id)
    {
        return ConfigureImapData.ClearIMAPDefaults(id);
    }

    [WebMethod]
    public static string ApplyIMAPDefaults(string filter)
    {
        return ConfigureImapData.ApplyIMAPDefaults(filter);
    }

    [WebMethod]
    public static string ConfigureIMAPConditions(int id, string conditions)
    {
        return ConfigureImapData.ConfigureIMAPConditions(id, conditions);
    }

    /// <summary>
    /// Soft delete: the row stays in emailaccount with deleted set to true. A caller that fails
    /// IsAdmin gets no error, because the method returns void and simply skips the update.
    /// </summary>
    [WebMethod]
    public static void DisableEmailProtocol(int id)
    {
        if (IsAdmin())
        {
            SQL.RunQuery("update emailaccount set deleted=true where id=@emailId", new SqlParameter("emailId", id));
        }
    }

    /// <summary>
    /// Swaps the order_ values of two accounts. The caller passes the moving account's current
    /// position as position1 and the target slot as position2. The method returns null whatever the
    /// outcome.
    /// </summary>
    [WebMethod]
    public static string MoveEmailProtocol(int id, int position1, int position2)
    {
        // Read the id of the account at the target slot before any update runs. Once the moved
        // account also holds position2, this lookup would no longer find a single row.
        int num = SQL.SelectScalarInt("select id from emailaccount where order_=@position2", "id", new SqlParameter("position2", position2));
        // Both updates run as one batch and match rows by id, so their order inside the batch does
        // not matter. Example: account 7 at position 1 moves to 3, where account 9 sits; account 7
        // gets order_ 3 and account 9 gets order_ 1.
        SQL.RunQuery('\n'+ "update emailaccount set order_ = @position2 where id = @emailId1 "+ '\n'+ "        update emailaccount set order_ = @position1 where id = @emailId2", new SqlParameter("position2", position2), new SqlParameter("emailId1", id), new SqlParameter("position1", position1), new SqlParameter("emailId2", num));
        return null;
    }

    /// <summary>
    /// Returns the lookup values, as a script-safe JSON string, that a condition of the given field
    /// type can compare against.
    /// </summary>
    [WebMethod]
    public static string GetConditionFieldValues(string type)
    {
        // Type codes arrive as strings. Codes "25" and "28" share the qboolean list, and any code
        // not listed here, including null, falls back to qdata.
        switch (type)
        {
            case "3":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qstatus"));
            case "4":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qtype"));
            case "8":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qpriority"));
            case "18":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qrule"));
            case "19":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qserverity"));
            case "24":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qverified"));
            case "25":
            case "28":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qboolean"));
            case "40":
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qlevel"));
            default:
                return Ralvorix.Misc.Localize.StripJunkFromScriptString(Global.GetLookupValuesJson("qdata"));
        }
    }

    [WebMethod]
    public static string AddRule(string values)
    {
        return HelpdeskEmailRuleData.AddRule(values);
    }

    [WebMethod]
    public static string EditRule(int ruleid, string values)
    {
        return HelpdeskEmailRuleData.EditRule(ruleid, values);
    }

    [WebMethod]
    public static string DeleteRule(int ruleid)
    {
        return HelpdeskEmailRuleData.DeleteRule(ruleid);
    }

    [WebMethod]
    public static string MoveRule(int ruleid, int position)
    {
        return HelpdeskEmailRuleData.MoveRule(ruleid, position);
    }

    /// <summary>
    /// Saves an edited template only for admins. The method returns "" whether the save ran or was
    /// refused, so the client cannot tell the two apart.
    /// </summary>
    [WebMethod]
    public static string ChangeTemplate(int templateid, string name, string description, int art, string templatetext, int defaulttemplate, string nostates, string notypes)
    {
        if (IsAdmin())
        {
            ChangeTemplateDto ctDto = new ChangeTemplateDto()
            {
                Id = templateid,
                Name = name,
                Description = description,
                Art = art,
                Templatetext = templatetext,
                Defaulttemplate = defaulttemplate,
                Nostates = nostates,
                Notypes = notypes,
                JobInstance = new LogJobInstance()
            };
            Ralvorix.API.Clients.Resources.HelpdeskEmailActions.Instance.ChangeTemplate(ctDto, GetCurrentUserResult.UserId);
        }

        return "";
    }

    /// <summary>
    /// Creates a notification template after two duplicate checks. A non-empty return value is a
    /// message to show the user, and "" means either success or a refused non-admin caller.
    /// </summary>
    [WebMethod]
    public static string AddNotificationTemplate(string name, string description, int art, string templatetext, int defaulttemplate, string nostates, string notypes, string nopriorities, bool sendToCustomer, bool sendToAssignedFromTeam, string createCcForCustomer, string createCcForTeams, string createCcForCustomField, string updateCcForCustomer, string updateCcForTeams, string updateCcForCustomField, string closeCcForCustomer, string closeCcForTeams, string closeCcForCustomField, string assignCcForAgent, string assignCcForTeams, string assignCcForCustomField)
    {
        if (!IsAdmin())
        {
            return "";
        }

        // This check runs even when the new template is not a default. It blocks the add if any
        // non-deleted default template with succeeded=true has the same art. The type, state and
        // priority strings are matched with LIKE, so any % or _ inside them acts as a wildcard.
        int result = SQL.SelectScalarInt("select count(*) as result from template where deleted=false and defaulttemplate=1 and succeeded=true and art=@art and notypes like @types and nostates like @states and nopriorities like @priorities", "result", new SqlParameter("art", Convert.ToInt32(art)), new SqlParameter("types", notypes), new SqlParameter("states", nostates), new SqlParameter("priorities", nopriorities));
        if (result > 0)
        {
            return WebLocalize.Translate("There is already a template with those specific types, states and priorities.", "helpdesk");
        }

        // Only a new default template needs this second check. It looks for default templates with
        // the same combination whose succeeded is null, which is the state MoveTemplate leaves a
        // row in partway through its batch.
        if (defaulttemplate.Equals(1))
        {
            var templateIdsForNullSucceeded = SQL.SelectScalarNums("select id from template where art=@art and notypes=@types and deleted=false and defaulttemplate=1 and nostates=@states and nopriorities=@priorities and succeeded is null", "id",
                new SqlParameter("art", Convert.ToInt32(art)),
                new SqlParameter("types", notypes),
                new SqlParameter("states", nostates),
                new SqlParameter("priorities", nopriorities));
            if (!(templateIdsForNullSucceeded.Length == 0))
            {
                // Lists the clashing ids after the message text. For ids 12 and 15 the text ends
                // with "12, 15".
                return LS.X.WebTranslateThis(objs.DoubleDefaultText + string.Join(", ", templateIdsForNullSucceeded.Select(id => id.ToInt())));
            }
        }
        var dto = new AddNotificationTemplateRequestDto()
        {
            Name = name.Trim(),
            Description = description.Trim(),
            Art = art,
            Templatetext = templatetext,
            Defaulttemplate = defaulttemplate,
            Nostates = nostates,
            Notypes = notypes,
            Nopriorities = nopriorities,
            SendToCustomer = sendToCustomer,
            SendToAssignedFromTeam = sendToAssignedFromTeam,
            CreateCcForCustomer = createCcForCustomer,
            CreateCcForTeams = createCcForTeams,
            CreateCcForCustomField = createCcForCustomField,
            UpdateCcForCustomer = updateCcForCustomer,
            UpdateCcForTeams = updateCcForTeams,
            UpdateCcForCustomField = updateCcForCustomField,
            CloseCcForCustomer = closeCcForCustomer,
            CloseCcForTeams = closeCcForTeams,
            CloseCcForCustomField = closeCcForCustomField,
            AssignCcForAgent = assignCcForAgent,
            AssignCcForTeams = assignCcForTeams,
            AssignCcForCustomField = assignCcForCustomField,
            JobInstance = new LogJobInstance()
        };
        Ralvorix.API.Clients.Resources.HelpdeskEmailActions.Instance.AddNotificationTemplate(dto, GetCurrentUserResult.UserId);

        return "";
    }

    [WebMethod]
    public static string EditNotificationTemplate(int templateid, string name, string description, int art, string templatetext, int defaulttemplate, string nostates, string notypes, string nopriorities, bool sendToCustomer, bool sendToAssignedFromTeam, string createCcForCustomer, string createCcForTeams, string createCcForCustomField, string updateCcForCustomer, string updateCcForTeams, string updateCcForCustomField, string closeCcForCustomer, string closeCcForTeams, string closeCcForCustomField, string assignCcForAgent, string assignCcForTeams, string assignCcForCustomField)
    {
        if (!IsAdmin())
        {
            return "";
        }

        // This query has no succeeded filter and uses exact equality rather than LIKE. Any other
        // non-deleted default row with the same art, types, states and priorities therefore blocks
        // the edit, whatever its succeeded value.
        int result = SQL.SelectScalarInt("select count(*) as result from template where id<>@templateid and deleted=false and defaulttemplate=1 and art=@art and notypes=@types and nostates=@states and nopriorities=@priorities", "result", new SqlParameter("templateid", templateid), new SqlParameter("art", Convert.ToInt32(art)), new SqlParameter("types", notypes), new SqlParameter("states", nostates), new SqlParameter("priorities", nopriorities));
        if (result > 0)
        {
            return LS.X.WebTranslateThis(objs.DupCombineText);
        }
        if (defaulttemplate.Equals(1))
        {
            var templateIdsForNullSucceeded = SQL.SelectScalarNums("select id from template where id<>@templateid and art=@art and notypes=@types and deleted=false and defaulttemplate=1 and nostates=@states and nopriorities=@priorities and succeeded is null", "id",
                new SqlParameter("templateid", templateid),
                new SqlParameter("art", Convert.ToInt32(art)),
                new SqlParameter("types", notypes),
                new SqlParameter("states", nostates),
                new SqlParameter("priorities", nopriorities));
            if (!(templateIdsForNullSucceeded.Length == 0))
            {
                return LS.X.WebTranslateThis(objs.DoubleDefaultText + string.Join(", ", templateIdsForNullSucceeded.Select(id => id.ToInt())));
            }
        }

        // art is used only by the two checks above. The request DTO is built without it.
        var dto = new EditNotificationTemplateRequestDto()
        {
            Id = templateid,
            Name = name.Trim(),
            Description = description.Trim(),
            Templatetext = templatetext,
            Nostates = nostates,
            Nopriorities = nopriorities,
            Notypes = notypes,
            Defaulttemplate = defaulttemplate,
            SendToCustomer = sendToCustomer,
            SendToAssignedFromTeam = sendToAssignedFromTeam,
            CreateCcForCustomer = createCcForCustomer,
            CreateCcForTeams = createCcForTeams,
            CreateCcForCustomField = createCcForCustomField,
            UpdateCcForCustomer = updateCcForCustomer,
            UpdateCcForTeams = updateCcForTeams,
            UpdateCcForCustomField = updateCcForCustomField,
            CloseCcForCustomer = closeCcForCustomer,
            CloseCcForTeams = closeCcForTeams,
            CloseCcForCustomField = closeCcForCustomField,
            AssignCcForAgent = assignCcForAgent,
            AssignCcForTeams = assignCcForTeams,
            AssignCcForCustomField = assignCcForCustomField,
            JobInstance = new LogJobInstance()
        };
        Ralvorix.API.Clients.Resources.HelpdeskEmailActions.Instance.UpdateNotificationTemplate(dto, GetCurrentUserResult.UserId);

        return "";
    }

    /// <summary>
    /// Sets a template's sort position. Positions are scaled by 1000, so position 3 is stored as
    /// order_ 3000.
    /// </summary>
    [WebMethod]
    public static string MoveTemplate(int templateid, int position)
    {
        if (IsAdmin())
        {
            position *= 1000;
            // Three updates on the same row in one batch move succeeded from null, to false
            // together with the new order_, and then to true. A row stays at null only if the
            // batch stops after its first statement, and the null check in
            // Add/EditNotificationTemplate then reports it.
            SQL.RunQuery("update template set succeeded = null where id = @templateId1; update template set succeeded = false, order_ = @position1 where id = @templateId2; update template set succeeded = true where id = @templateId3;", new SqlParameter("templateId1", templateid), new SqlParameter("templateId2", templateid), new SqlParameter("position1", position), new SqlParameter("templateId3", templateid));
        }

        return "";
    }

    /// <summary>
    /// Soft delete that sets both deleted and archived on the row. Non-admin callers get "" and
    /// nothing changes.
    /// </summary>
    [WebMethod]
    public static string DeleteTemplate(int templateid)
    {
        if (IsAdmin())
        {
            SQL.RunQuery("update template set deleted=@deleted, archived=@archived where id=@templateid", new SqlParameter("deleted", true), new SqlParameter("archived", true), new SqlParameter("templateid", templateid));
        }

        return "";
    }

    /// <summary>
    /// Builds the add request for an automatic-close rule and sends it with the current user's id.
    /// The caller always receives "".
    /// </summary>
    [WebMethod]
    public static string AddAutomaticCloseRule(int nrOfDays, int actionOnUnfilled, string showTobeClosedTag, string closeTicketTag, string message1, string message2, bool htmlMessage1, bool htmlMessage2, string nostates, string notypes)
    {
        if (IsAdmin())
        {
            var dto = new AddAutomaticCloseRuleRequestDto()
            {
                NrOfDays = nrOfDays,
                ActionOnUnfilled = (HelpdeskEmailAutomaticCloseAction)actionOnUnfilled,
                ShowTobeClosedTag = showTobeClosedTag,
                CloseTicketTag = closeTicketTag,
                Message1 = message1,
                Message2 = message2,
                HtmlMessage1 = htmlMessage1,
                HtmlMessage2 = htmlMessage2,
                NoStates = nostates,
                NoTypes = notypes,
                JobInstance = new LogJobInstance()
            };

            Ralvorix.API.Clients.Resources.HelpdeskEmailActions.Instance.AddAutomaticClose(dto, GetCurrentUserResult.UserId);
        }

        return "";
    }

    /// <summary>
    /// Same fields as AddAutomaticCloseRule, plus the id of the rule to change, which the DTO
    /// carries as AutomaticCloseId.
    /// </summary>
    [WebMethod]
    public static string EditAutomaticCloseRule(int id, int nrOfDays, int actionOnUnfilled, string showTobeClosedTag, string closeTicketTag, string message1, string message2, bool htmlMessage1, bool htmlMessage2, string nostates, string notypes)
    {
        if (IsAdmin())
        {
            var dto = new EditAutomaticCloseRuleRequestDto()
            {
                AutomaticCloseId = id,
                NrOfDays = nrOfDays,
                ActionOnUnfilled = (HelpdeskEmailAutomaticCloseAction)actionOnUnfilled,
                ShowTobeClosedTag = showTobeClosedTag,
                CloseTicketTag = closeTicketTag,
                Message1 = message1,
                Message2 = message2,
                HtmlMessage1 = htmlMessage1,
                HtmlMessage2 = htmlMessage2,
                NoStates = nostates,
                NoTypes = notypes,
                JobInstance = new LogJobInstance()
            };

            Ralvorix.API.Clients.Resources.HelpdeskEmailActions.Instance.EditAutomaticClose(dto, GetCurrentUserResult.UserId);
        }

        return "";
    }

    /// <summary>
    /// Follows the same position scaling and succeeded null/false/true sequence as MoveTemplate,
    /// applied to emailautomaticclose. Position 2 becomes order_ 2000.
    /// </summary>
    [WebMethod]
    public static string MoveAutomaticCloseRule(int id, int position)
    {
        if (IsAdmin())
        {
            position *= 1000;
            SQL.RunQuery("update emailautomaticclose set succeeded = null where id = @id1; update emailautomaticclose set succeeded = false, order_ = @position1 where id = @id2; update emailautomaticclose set succeeded = true where id = @id3;", new SqlParameter("id1", id), new SqlParameter("id2", id), new SqlParameter("position1", position), new SqlParameter("id3", id));
        }

        return "";
    }

    /// <summary>
    /// Soft delete that only sets deleted. Unlike DeleteTemplate, it does not set archived.
    /// </summary>
    [WebMethod]
    public static string DeleteAutomaticCloseRule(int id)
    {
        if (IsAdmin())
        {
            SQL.RunQuery("update emailautomaticclose set deleted=true where id=@id", new SqlParameter("id", id));
        }

        return "";
    }

    /// <summary>
    /// Replaces the whole types column of the rule with the given string rather than adding to it,
    /// so the client must send the full list each time.
    /// </summary>
    [WebMethod]
    public static string AddAutomaticCloseRuleState(int id, string types)
    {
        if (IsAdmin())
        {
            // These parameter names carry an "@" prefix while the rest of the file's parameters do
            // not; SqlParameter accepts both forms.
            SQL.RunQuery("update emailautomaticclose set types=@types where id=@id", new SqlParameter("@types", types), new SqlParameter("@id", id));
        }

        return "";
    }

    /// <summary>
    /// Runs the same update as AddAutomaticCloseRuleState, so adding states and changing them go
    /// through one write.
    /// </summary>
    [WebMethod]
    public static string AlterAutomaticCloseRuleState(int id, string types)
    {
        return AddAutomaticCloseRuleState(id, types);
    }
}
