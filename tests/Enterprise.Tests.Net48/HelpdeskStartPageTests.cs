using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk's start page (helpdesk/, on LS.CF.HelpdeskDefault) for the site's user, who is
    /// no agent on the fresh database: the ticket types with the user's tickets of each, against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HelpdeskStartPageTests
    {
        private readonly ConsoleSite _site;

        public HelpdeskStartPageTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheStartPageCountsTheUsersTicketsOfEachType()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            int user = Convert.ToInt32(_site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'"));
            int type = Convert.ToInt32(_site.Sql("INSERT INTO htbltickettypes (typename, timeworked) VALUES (@p0, '0'); SELECT SCOPE_IDENTITY()", "Type " + mark));
            int ticket = Convert.ToInt32(_site.Sql("INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, 2, @p1, 1, @p2, 0, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()", "Ticket " + mark, type, user));
            try
            {
                string page = _site.Fetch("/helpdesk/");
                Assert.Matches(new Regex("<tr data-id=\"" + type + "\">[^\\n]*\\n(?:[^\\n]*\\n){2}\\s*<td class=\"amount\">1</td>"), page);
                // The type is listed once, with its count, not also as a type without tickets.
                Assert.Single(Regex.Matches(page, "<tr data-id=\"" + type + "\">"));
                Assert.DoesNotContain("id=\"hdtabs\"", page);
            }
            finally
            {
                _site.Sql("DELETE FROM htblticket WHERE ticketid = @p0; DELETE FROM htbltickettypes WHERE tickettypeid = @p1", ticket, type);
            }
        }
    }
}
