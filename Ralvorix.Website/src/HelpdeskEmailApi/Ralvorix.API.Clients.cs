// The helpdesk mail "API client" that 066's HelpdeskEmailActions.aspx.PageMethods.cs (the helpdesk mail page's page methods)
// calls: its requests are the console's own logic, done here as
// parameterised statements on the console's tables (template, emailautomaticclose; Database/Ralvorix.sql), no HTTP.
using System;
using System.Data;
using System.Web;
using LS;
using Ralvorix.API.Clients.DataTransferObjects.EmailTemplate;
using Ralvorix.API.Clients.DataTransferObjects.HelpdeskEmail;
using Ralvorix.Entities.HelpdeskEmail;

namespace Ralvorix.Entities.HelpdeskEmail
{
    /// <summary>What an automatic close rule does when its tag is left unfilled; stored as the number the page posts.</summary>
    public enum HelpdeskEmailAutomaticCloseAction
    {
    }
}

namespace Ralvorix.API.Clients.Models.EmailTemplate
{
}

namespace Ralvorix.API.Clients
{
    /// <summary>The job a request belongs to: when it was started.</summary>
    public class LogJobInstance
    {
        public DateTime Started { get; } = DateTime.Now;
    }

    /// <summary>The signed-in console user.</summary>
    public static class GetCurrentUserResult
    {
        public static int UserId => User.Current().UserID;
    }
}

namespace Ralvorix.API.Clients.DataTransferObjects.EmailTemplate
{
    public class ChangeTemplateDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Art { get; set; }
        public string Templatetext { get; set; }
        public int Defaulttemplate { get; set; }
        public string Nostates { get; set; }
        public string Notypes { get; set; }
        public LogJobInstance JobInstance { get; set; }
    }

    /// <summary>A notification template: what it is sent for and to whom it is copied on create, update, close and assign.</summary>
    public class AddNotificationTemplateRequestDto : ChangeTemplateDto
    {
        public string Nopriorities { get; set; }
        public bool SendToCustomer { get; set; }
        public bool SendToAssignedFromTeam { get; set; }
        public string CreateCcForCustomer { get; set; }
        public string CreateCcForTeams { get; set; }
        public string CreateCcForCustomField { get; set; }
        public string UpdateCcForCustomer { get; set; }
        public string UpdateCcForTeams { get; set; }
        public string UpdateCcForCustomField { get; set; }
        public string CloseCcForCustomer { get; set; }
        public string CloseCcForTeams { get; set; }
        public string CloseCcForCustomField { get; set; }
        public string AssignCcForAgent { get; set; }
        public string AssignCcForTeams { get; set; }
        public string AssignCcForCustomField { get; set; }
    }

    public class EditNotificationTemplateRequestDto : AddNotificationTemplateRequestDto
    {
    }
}

namespace Ralvorix.API.Clients.DataTransferObjects.HelpdeskEmail
{
    public class AddAutomaticCloseRuleRequestDto
    {
        public int NrOfDays { get; set; }
        public HelpdeskEmailAutomaticCloseAction ActionOnUnfilled { get; set; }
        public string ShowTobeClosedTag { get; set; }
        public string CloseTicketTag { get; set; }
        public string Message1 { get; set; }
        public string Message2 { get; set; }
        public bool HtmlMessage1 { get; set; }
        public bool HtmlMessage2 { get; set; }
        public string NoStates { get; set; }
        public string NoTypes { get; set; }
        public LogJobInstance JobInstance { get; set; }
    }

    public class EditAutomaticCloseRuleRequestDto : AddAutomaticCloseRuleRequestDto
    {
        public int AutomaticCloseId { get; set; }
    }
}

namespace Ralvorix.API.Clients.Resources
{
    /// <summary>
    /// The helpdesk mail page's template and automatic close requests. A new row goes last (its order_ 1000 past the
    /// highest, as MoveTemplate/MoveAutomaticCloseRule number positions) and counts as succeeded; each write stores who
    /// made it and when.
    /// </summary>
    public class HelpdeskEmailActions
    {
        public static HelpdeskEmailActions Instance { get; } = new HelpdeskEmailActions();

        private const string TemplateColumns = "name, description, art, templatetext, defaulttemplate, nostates, notypes";

        private const string NotificationColumns = "nopriorities, sendtocustomer, sendtoassignedfromteam, createccforcustomer, createccforteams, createccforcustomfield, " +
            "updateccforcustomer, updateccforteams, updateccforcustomfield, closeccforcustomer, closeccforteams, closeccforcustomfield, " +
            "assignccforagent, assignccforteams, assignccforcustomfield";

        private const string AutomaticCloseColumns = "nrofdays, actiononunfilled, showtobeclosedtag, closetickettag, message1, message2, htmlmessage1, htmlmessage2, nostates, notypes";

        private static IDbDataParameter P(string name, object value)
        {
            return DB.NewDBParameter("@" + name, value ?? DBNull.Value);
        }

        private static IDbDataParameter[] TemplateParameters(ChangeTemplateDto dto, int userId)
        {
            return new[] { P("id", dto.Id), P("name", dto.Name), P("description", dto.Description), P("art", dto.Art),
                P("templatetext", dto.Templatetext), P("defaulttemplate", dto.Defaulttemplate), P("nostates", dto.Nostates),
                P("notypes", dto.Notypes), P("lastchangedby", userId) };
        }

        private static IDbDataParameter[] NotificationParameters(AddNotificationTemplateRequestDto dto, int userId)
        {
            IDbDataParameter[] template = TemplateParameters(dto, userId);
            IDbDataParameter[] notification = { P("nopriorities", dto.Nopriorities), P("sendtocustomer", dto.SendToCustomer),
                P("sendtoassignedfromteam", dto.SendToAssignedFromTeam), P("createccforcustomer", dto.CreateCcForCustomer),
                P("createccforteams", dto.CreateCcForTeams), P("createccforcustomfield", dto.CreateCcForCustomField),
                P("updateccforcustomer", dto.UpdateCcForCustomer), P("updateccforteams", dto.UpdateCcForTeams),
                P("updateccforcustomfield", dto.UpdateCcForCustomField), P("closeccforcustomer", dto.CloseCcForCustomer),
                P("closeccforteams", dto.CloseCcForTeams), P("closeccforcustomfield", dto.CloseCcForCustomField),
                P("assignccforagent", dto.AssignCcForAgent), P("assignccforteams", dto.AssignCcForTeams),
                P("assignccforcustomfield", dto.AssignCcForCustomField) };
            IDbDataParameter[] all = new IDbDataParameter[template.Length + notification.Length];
            template.CopyTo(all, 0);
            notification.CopyTo(all, template.Length);
            return all;
        }

        private static IDbDataParameter[] AutomaticCloseParameters(AddAutomaticCloseRuleRequestDto dto, int id, int userId)
        {
            return new[] { P("id", id), P("nrofdays", dto.NrOfDays), P("actiononunfilled", (int)dto.ActionOnUnfilled),
                P("showtobeclosedtag", dto.ShowTobeClosedTag), P("closetickettag", dto.CloseTicketTag), P("message1", dto.Message1),
                P("message2", dto.Message2), P("htmlmessage1", dto.HtmlMessage1), P("htmlmessage2", dto.HtmlMessage2),
                P("nostates", dto.NoStates), P("notypes", dto.NoTypes), P("lastchangedby", userId) };
        }

        /// <summary>INSERT of the columns (their parameters named as they are) last in order_.</summary>
        internal static string Insert(string table, string columns)
        {
            return "INSERT INTO " + table + " (" + columns + ", order_, lastchangedby, lastchanged) SELECT " +
                "@" + columns.Replace(", ", ", @") + ", ISNULL(MAX(order_), 0) + 1000, @lastchangedby, GETDATE() FROM " + table;
        }

        /// <summary>UPDATE of the columns (their parameters named as they are) of the row @id.</summary>
        internal static string Update(string table, string columns)
        {
            string set = "";
            foreach (string column in columns.Split(new[] { ", " }, StringSplitOptions.None))
            {
                set += column + " = @" + column + ", ";
            }
            return "UPDATE " + table + " SET " + set + "lastchangedby = @lastchangedby, lastchanged = GETDATE() WHERE id = @id";
        }

        public void ChangeTemplate(ChangeTemplateDto dto, int userId)
        {
            DB.ExecuteNonQuery(Update("template", TemplateColumns), TemplateParameters(dto, userId));
        }

        public void AddNotificationTemplate(AddNotificationTemplateRequestDto dto, int userId)
        {
            DB.ExecuteNonQuery(Insert("template", TemplateColumns + ", " + NotificationColumns), NotificationParameters(dto, userId));
        }

        /// <summary>Everything but the template's kind (art), which the edit doesn't post.</summary>
        public void UpdateNotificationTemplate(EditNotificationTemplateRequestDto dto, int userId)
        {
            DB.ExecuteNonQuery(Update("template", TemplateColumns.Replace(" art,", "") + ", " + NotificationColumns), NotificationParameters(dto, userId));
        }

        public void AddAutomaticClose(AddAutomaticCloseRuleRequestDto dto, int userId)
        {
            DB.ExecuteNonQuery(Insert("emailautomaticclose", AutomaticCloseColumns), AutomaticCloseParameters(dto, 0, userId));
        }

        public void EditAutomaticClose(EditAutomaticCloseRuleRequestDto dto, int userId)
        {
            DB.ExecuteNonQuery(Update("emailautomaticclose", AutomaticCloseColumns), AutomaticCloseParameters(dto, dto.AutomaticCloseId, userId));
        }
    }
}
