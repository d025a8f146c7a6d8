using System;
using System.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// helpdesk/HelpdeskActions2.aspx (on LS.WS.HelpdeskActions2): the top bar's tick on a
    /// notification, posted by an agent, marks the history entry seen for the user, against the SQL Server stand-in.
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
    }
}
