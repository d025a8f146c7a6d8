using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk's ticket print page (helpdesk/PrintPreview.aspx, on LS.WS.PrintPreview.Load)
    /// for a ticket of the site's user, against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class TicketPrintTests
    {
        private readonly ConsoleSite _site;

        public TicketPrintTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void ThePrintPageShowsTheTicketAndItsNotes()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            int user = Convert.ToInt32(_site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'"));
            int ticket = Convert.ToInt32(_site.Sql("INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, 1, 1, 1, @p1, 0, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()", "Printed " + mark, user));
            string insert = "INSERT INTO htblnotes (ticketid, userid, note, [date], notetype) VALUES (@p0, @p1, @p2, GETDATE(), @p3)";
            _site.Sql(insert, ticket, user, "Description " + mark, 3);
            _site.Sql(insert, ticket, user, "Reply " + mark, 1);
            try
            {
                string page = _site.Fetch("/helpdesk/PrintPreview.aspx?tid=" + ticket);
                Assert.Contains("Printed " + mark + "</h1>", page);
                Assert.Contains("Description " + mark, page);
                Assert.Contains("Reply " + mark, page);
            }
            finally
            {
                _site.Sql("DELETE FROM htblnotes WHERE ticketid = @p0; DELETE FROM htblticket WHERE ticketid = @p0", ticket);
            }
        }
    }
}
