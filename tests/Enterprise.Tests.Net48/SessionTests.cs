using System;
using System.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The console's session when a browser's first request is the dashboard, a page whose session state is read-only
    /// (ViewPage): the next request goes on in the session it started.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class SessionTests
    {
        private readonly ConsoleSite _site;

        public SessionTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheDashboardAsTheFirstPageStartsASessionTheNextRequestKeeps()
        {
            var session = new CookieContainer();
            var site = new Uri("http://127.0.0.1:" + ConsoleSite.Port + "/");
            _site.Fetch("/", null, session);
            string id = session.GetCookies(site)["ASP.NET_SessionId"].Value;
            _site.Fetch("/helpdesk/RefreshCache.aspx", null, session);
            Assert.Equal(id, session.GetCookies(site)["ASP.NET_SessionId"].Value);
        }
    }
}
