using System;
using System.Linq;
using System.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// helpdesk/HelpdeskActions2.aspx (on LS.WS.HelpdeskActions2): the top bar's tick on a
    /// notification, posted by an agent, marks the history entry seen for the user, against the SQL Server stand-in; and
    /// helpdesk/HelpdeskActions.aspx (on LS.WS.HelpdeskActions) leaving alone the tickets and filters that are not the user's, and
    /// a ticket's teams when its new type has none.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HelpdeskActions2Tests
    {
        private readonly ConsoleSite _site;

        public HelpdeskActions2Tests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void CheckingANotificationMarksItSeenForTheAgent()
        {
            int user = Convert.ToInt32(_site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'"));
            int agent = Convert.ToInt32(_site.Sql("INSERT INTO htblagents (active, userid) VALUES (1, @p0); SELECT SCOPE_IDENTITY()", user));
            int histid = 900000 + new Random().Next(99999);
            try
            {
                string answer = _site.Fetch("/helpdesk/HelpdeskActions2.aspx?action=checknotification", "id=" + histid, new CookieContainer());
                Assert.StartsWith("{\"Error\":false,", answer);
                Assert.Contains("\"AddedRows\":[[\"", answer);
                Assert.Equal(1, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM htblnotificationschecked WHERE histid = @p0 AND userid = @p1", histid, user)));
            }
            finally
            {
                _site.Sql("DELETE FROM htblnotificationschecked WHERE histid = @p0; DELETE FROM htblagents WHERE agentid = @p1", histid, agent);
            }
        }

        [Fact]
        public void RenamingASavedFilterLeavesAnotherUsersFilterAlone()
        {
            int filter = 900000 + new Random().Next(99999);
            _site.Sql("INSERT INTO htblcustomticketfilters (filterid, userid, title) VALUES (@p0, -1, @p1)", filter, "Theirs " + filter);
            try
            {
                _site.Fetch("/helpdesk/HelpdeskActions.aspx?action=renamefiler", "__VIEWSTATE=&fid=" + filter + "&newtitle=Mine+" + filter, new CookieContainer());
                Assert.Equal("Theirs " + filter, _site.Sql("SELECT title FROM htblcustomticketfilters WHERE filterid = @p0", filter));
            }
            finally
            {
                _site.Sql("DELETE FROM htblcustomticketfilters WHERE filterid = @p0", filter);
            }
        }

        /// <summary>An agent of a role without "full access to all tickets", signed in on a second site (the roles are
        /// read as a site starts), on a ticket of another team assigned to another agent.</summary>
        [Fact]
        public void AnAgentWithoutRightsOnATicketLeavesItUnchanged()
        {
            string name = "limited" + new Random().Next(99999);
            int role = Convert.ToInt32(_site.Sql("INSERT INTO tsysroles (Name) VALUES (@p0); SELECT SCOPE_IDENTITY()", name));
            // Assign to self, assign other agents, alter follow up, duplicate ticket.
            _site.Sql("INSERT INTO tsysRolePermissions (RoleID, PermissionID) VALUES (@p0, 19), (@p0, 20), (@p0, 38), (@p0, 40); " +
                "INSERT INTO tsysRoleMembers (RoleID, Member) VALUES (@p0, @p1)", role, "RALVORIX\\" + name);
            int user = Convert.ToInt32(_site.Sql("INSERT INTO htblusers (username, userdomain, name, language, firstdayofweek, calendarview, NoMailAsUser) " +
                "VALUES (@p0, N'RALVORIX', @p0, 1, 1, 1, 0); SELECT SCOPE_IDENTITY()", name));
            int agent = Convert.ToInt32(_site.Sql("INSERT INTO htblagents (active, userid) VALUES (1, @p0); SELECT SCOPE_IDENTITY()", user));
            object admin = _site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'");
            int ticket = Convert.ToInt32(_site.Sql("INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, agentid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, 1, 1, 1, @p1, -9, 0, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()", "Not " + name + "'s", admin));
            _site.Sql("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@p0, 1)", ticket);
            try
            {
                using (var site = new ConsoleSite(ConsoleSite.Port + 6, "RALVORIX\\" + name))
                {
                    var session = new CookieContainer();
                    string url = "/helpdesk/HelpdeskActions.aspx?action=", form = "__VIEWSTATE=&id=" + ticket;
                    string[] answers =
                    {
                        site.Fetch(url + "addfollowup", form + "&length=3", session),
                        site.Fetch(url + "addcustomfollowup", form + "&custfol=5", session),
                        site.Fetch(url + "addmulticustomfollowup", "__VIEWSTATE=&custfol=7&Ok=" + Uri.EscapeDataString("{\"" + ticket + "\":\"\"}"), session),
                        site.Fetch(url + "unassign", form, session),
                        site.Fetch(url + "duplicateticket", form + "&agentforcopy=0&clientforcopydata=" + admin +
                            "&type=1&state=1&priority=1&team=1&subject=Copy&dupattach=&duplicatedescription=Copy&dupccusers=", session)
                    };
                    // Editing needs edit rights; duplicating, access to the ticket.
                    Assert.All(answers, a => Assert.Matches("^\\{\"Error\":true,\"Emsg\":\"(You have no edit rights to ticket: #" + ticket + "|No Access)\"", a));
                }
                Assert.Equal(1, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM htblticket WHERE ticketid = @p0 AND flagged = 0 AND agentid = -9", ticket)));
                Assert.Equal(0, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM htblticket WHERE duplicateid = @p0", ticket)));
            }
            finally
            {
                _site.Sql("DELETE FROM htblnotes WHERE ticketid IN (SELECT ticketid FROM htblticket WHERE duplicateid = @p0); " +
                    "DELETE FROM htblticketteam WHERE ticketid IN (SELECT ticketid FROM htblticket WHERE duplicateid = @p0 OR ticketid = @p0); " +
                    "DELETE FROM htblhistory WHERE ticketid IN (SELECT ticketid FROM htblticket WHERE duplicateid = @p0 OR ticketid = @p0); " +
                    "DELETE FROM htblticket WHERE duplicateid = @p0 OR ticketid = @p0", ticket);
                _site.Sql("DELETE FROM htblagents WHERE agentid = @p0; DELETE FROM htblusers WHERE userid = @p1; DELETE FROM tsysRoleMembers WHERE RoleID = @p2; " +
                    "DELETE FROM tsysRolePermissions WHERE RoleID = @p2; DELETE FROM tsysroles WHERE roleid = @p2", agent, user, role);
            }
        }

        /// <summary>The admin as an agent changing a ticket of team 1 to a type linked to no team, with the team adjusted.</summary>
        [Fact]
        public void ChangingATicketToATypeWithoutATeamKeepsItsTeam()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            object admin = _site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'");
            int agent = Convert.ToInt32(_site.Sql("INSERT INTO htblagents (active, userid) VALUES (1, @p0); SELECT SCOPE_IDENTITY()", admin));
            int type = Convert.ToInt32(_site.Sql("INSERT INTO htbltickettypes (typename) VALUES (@p0); SELECT SCOPE_IDENTITY()", "Type " + mark));
            int ticket = Convert.ToInt32(_site.Sql("INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, agentid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, 2, 1, 1, @p1, @p2, 0, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()", "Ticket " + mark, admin, agent));
            _site.Sql("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@p0, 1)", ticket);
            try
            {
                _site.Fetch("/helpdesk/HelpdeskActions.aspx?action=changetypes&typeid=" + type,
                    "__VIEWSTATE=&adjustteam=on&Alter=" + Uri.EscapeDataString("{\"" + ticket + "\":\"\"}"), new CookieContainer());
                Assert.Equal(type, Convert.ToInt32(_site.Sql("SELECT tickettypeid FROM htblticket WHERE ticketid = @p0", ticket)));
                Assert.Equal("1 1", _site.Sql("SELECT CONCAT(COUNT(*), ' ', MIN(teamid)) FROM htblticketteam WHERE ticketid = @p0", ticket));
            }
            finally
            {
                _site.Sql("DELETE FROM htblhistory WHERE ticketid = @p0; DELETE FROM htblticketteam WHERE ticketid = @p0; DELETE FROM htblticket WHERE ticketid = @p0; " +
                    "DELETE FROM htbltickettypes WHERE tickettypeid = @p1; DELETE FROM htblagents WHERE agentid = @p2", ticket, type, agent);
            }
        }
    }
}
