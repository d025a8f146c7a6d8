using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The main master page after the heartbeat (helpdesk/RefreshCache.aspx) of the same session: the top bar's scan-server
    /// menu lists what the heartbeat found, and an agent's page script carries the ticket count of each filter tab.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class MainMasterTests
    {
        private readonly ConsoleSite _site;

        public MainMasterTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheTopBarListsTheScanServersTheHeartbeatFoundOffline()
        {
            var session = new CookieContainer();
            string title = "Scanserver " + _site.Sql("SELECT TOP 1 Servername FROM tsysASServers WHERE Servicelastpolled IS NULL") + " is offline";
            for (int i = 0; i < 30 && !_site.Fetch("/helpdesk/RefreshCache.aspx", null, session).Contains(title); i++)
                Thread.Sleep(1000);
            Assert.Matches(new Regex("id=\"scanservernotifications\"[\\s\\S]*<strong>" + Regex.Escape(title) + "</strong>"), _site.Fetch("/", null, session));
        }

        [Fact]
        public void AnAgentsPageCarriesTheTicketCountOfEachFilterTab()
        {
            int user = Convert.ToInt32(_site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'"));
            int agent = Convert.ToInt32(_site.Sql("INSERT INTO htblagents (active, userid) VALUES (1, @p0); SELECT SCOPE_IDENTITY()", user));
            try
            {
                var session = new CookieContainer();
                _site.Fetch("/helpdesk/RefreshCache.aspx", null, session);
                _site.Fetch("/helpdesk/", null, session); // gives the agent its default filter tab, 0
                int count = (int)JObject.Parse(_site.Fetch("/helpdesk/RefreshCache.aspx", null, session))["TabTicketCount"]["0"];
                Assert.Contains("$('#filtertab0').append('<span class=\"otherfilteramount\"> (" + count + ")</span>');", _site.Fetch("/helpdesk/", null, session));
            }
            finally
            {
                _site.Sql("DELETE FROM htblagents WHERE agentid = @p0", agent);
            }
        }
    }
}
