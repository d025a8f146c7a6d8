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

        [Fact]
        public void TheNavBarShowsReportAndTabTitlesAsText()
        {
            _site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('tsysWebTabs', '<b>report</b>')");
            int tab = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabs (TabName, PageID, TemplateID, Sortorder, GlobalTabs) VALUES ('<b>tab</b>', 0, 6, 99, 1); SELECT SCOPE_IDENTITY()"));
            try
            {
                _site.Fetch("/totalreport.aspx?report=tsysWebTabs"); // counts the new report, which reloads the cached report list
                string bar = _site.Fetch("/MainMaster/NavBar.aspx");
                Assert.Contains(">&lt;b&gt;report&lt;/b&gt; <span", bar);
                Assert.Contains(">&lt;b&gt;tab&lt;/b&gt;</a>", bar);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysreports WHERE Reportquery = 'tsysWebTabs'; DELETE FROM tsysWebTabs WHERE TabID = @p0", tab);
            }
        }
    }
}
