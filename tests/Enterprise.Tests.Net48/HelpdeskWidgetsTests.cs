using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk tab's widget pages (lost, written over their surviving LS.Widgets dispatchers): the tickets widget at
    /// its control's Path saves the posted type (all tickets) and counts the open tickets of each state.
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
    }
}
