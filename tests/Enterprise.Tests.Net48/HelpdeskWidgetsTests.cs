using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk tab's widget pages (on their LS.Widgets dispatchers): the tickets widget at
    /// its control's Path saves the posted type (all tickets) and counts the open tickets of each state; the gauges widget
    /// counts the tickets past their SLA among those with one or none.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HelpdeskWidgetsTests
    {
        private readonly ConsoleSite _site;

        public HelpdeskWidgetsTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheTicketsWidgetCountsTheTicketsOfEachState()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 31");
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) VALUES (0, 31, 1, 1, ''); SELECT SCOPE_IDENTITY()"));
            // Two states: the widget leaves state 1 (closed) out, which a fresh database's first state would be.
            string insertState = "INSERT INTO htblticketstates (statename, color, sortorder) VALUES (@p0, '#00ff00', 99); SELECT SCOPE_IDENTITY()";
            int other = Convert.ToInt32(_site.Sql(insertState, "Other " + mark));
            int state = Convert.ToInt32(_site.Sql(insertState, "State " + mark));
            string ticket = "INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, @p1, 0, 1, 0, @p2, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01')";
            _site.Sql(ticket, "Ticket " + mark, state, 0);
            _site.Sql(ticket, "Spam " + mark, state, 1);
            try
            {
                string page = _site.Fetch(path + "?TabControlID=" + id + "&SaveState=1", "type=3");
                Assert.Matches(new Regex("<tr data-state=\"" + state + "\">[^\\n]*<td class=\"amount\">1</td></tr>"), page);
                Assert.Contains("<type>3</type>", Convert.ToString(_site.Sql("SELECT state FROM tsysWebTabControls WHERE TabControlID = @p0", id)));
            }
            finally
            {
                _site.Sql("DELETE FROM htblticket WHERE ticketstateid = @p0; DELETE FROM htblticketstates WHERE ticketstateid IN (@p0, @p2); " +
                    "DELETE FROM tsysWebTabControls WHERE TabControlID = @p1", state, id, other);
            }
        }

        [Fact]
        public void TheGaugesWidgetCountsTheTicketsPastTheirSla()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 46");
            var violated = new Regex(@"SLA violated\] (\d+) / (\d+)");
            Match before = violated.Match(_site.Fetch(path));
            int type = Convert.ToInt32(_site.Sql("INSERT INTO htbltickettypes (typename) VALUES (@p0); SELECT SCOPE_IDENTITY()", "Type " + mark));
            // Past its first-response time, and one without an SLA (its '' reads as 1900-01-01: in time).
            string ticket = "INSERT INTO htblticket (subject, ticketstateid, tickettypeid, spam, resolvecalc, slaname, slainitial) " +
                "VALUES (@p0, 2, @p1, 0, 0, @p2, DATEADD(hour, -5, GETDATE())); INSERT INTO htblticketteam (teamid, ticketid) VALUES (-7, SCOPE_IDENTITY())";
            _site.Sql(ticket, "Late " + mark, type, "Gold");
            _site.Sql(ticket, "None " + mark, type, "");
            _site.Sql("INSERT INTO htblagentteam (agentid, teamid) VALUES (-7, -7)");
            try
            {
                Match after = violated.Match(_site.Fetch(path));
                Assert.True(before.Success && after.Success);
                Assert.Equal(int.Parse(before.Groups[1].Value) + 1, int.Parse(after.Groups[1].Value));
                Assert.Equal(int.Parse(before.Groups[2].Value) + 2, int.Parse(after.Groups[2].Value));
            }
            finally
            {
                _site.Sql("DELETE FROM htblticketteam WHERE teamid = -7; DELETE FROM htblagentteam WHERE teamid = -7; " +
                    "DELETE FROM htblticket WHERE tickettypeid = @p0; DELETE FROM htbltickettypes WHERE tickettypeid = @p0", type);
            }
        }

        [Fact]
        public void TheGaugesWidgetCountsTheTicketsWithoutAnAgentAsUnassigned()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 46");
            var unassigned = new Regex(@"Unassigned tickets\] (\d+) / (\d+)");
            Match before = unassigned.Match(_site.Fetch(path));
            int type = Convert.ToInt32(_site.Sql("INSERT INTO htbltickettypes (typename) VALUES (@p0); SELECT SCOPE_IDENTITY()", "Type " + mark));
            // One open ticket with an agent, two without.
            string ticket = "INSERT INTO htblticket (subject, ticketstateid, tickettypeid, spam, resolvecalc, slaname, agentid) VALUES (@p0, 2, @p1, 0, 0, '', @p2)";
            _site.Sql(ticket, "Assigned " + mark, type, -7);
            _site.Sql(ticket, "Open " + mark, type, DBNull.Value);
            _site.Sql(ticket, "Other " + mark, type, DBNull.Value);
            try
            {
                Match after = unassigned.Match(_site.Fetch(path));
                Assert.True(before.Success && after.Success);
                Assert.Equal(int.Parse(before.Groups[1].Value) + 2, int.Parse(after.Groups[1].Value));
                Assert.Equal(int.Parse(before.Groups[2].Value) + 3, int.Parse(after.Groups[2].Value));
            }
            finally
            {
                _site.Sql("DELETE FROM htblticket WHERE tickettypeid = @p0; DELETE FROM htbltickettypes WHERE tickettypeid = @p0", type);
            }
        }

        [Fact]
        public void TheFollowUpWidgetWithEveryFlagDateUncheckedShowsNoTickets()
        {
            // The edit panel posted with none of its three check boxes ticked: the saved state shows nothing.
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 34");
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) VALUES (0, 34, 1, 1, ''); SELECT SCOPE_IDENTITY()"));
            try
            {
                string page = _site.Fetch(path + "?TabControlID=" + id + "&SaveState=1", "whichfollowups=2&followupheight=150");
                Assert.Contains("<div class=\"followups\"", page);
                Assert.DoesNotContain("helpdesk/Ticket.aspx?tid=", page);
                Assert.Contains("<show>000</show>", Convert.ToString(_site.Sql("SELECT state FROM tsysWebTabControls WHERE TabControlID = @p0", id)));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysWebTabControls WHERE TabControlID = @p0", id);
            }
        }
    }
}
