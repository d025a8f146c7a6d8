using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The scanning targets page of a scanning server (Scanning/ScanningMethods/Default.aspx on its LS dispatchers
    /// LS.CF.ScanningMethods.Load and LoadExclusions), against the SQL Server stand-in; a scanning target's rescan answers the queue row it added.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class ScanServerPagesTests
    {
        private readonly ConsoleSite _site;

        public ScanServerPagesTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheScanningTargetsPageShowsTheChosenServersFiltersAndExclusions()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string server = Convert.ToString(_site.Sql("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername"));
            try
            {
                _site.Sql("INSERT INTO tsysASOU (Servername, OU, AsOUPath) VALUES (@p0, @p1, @p2)", server, "OU " + mark, "OU=" + mark + ",DC=example");
                _site.Sql("INSERT INTO tsysIPExclude (Servername, IPaddress, Comment) VALUES (@p0, '10.1.2.3', @p1)", server, "Mine " + mark);
                _site.Sql("INSERT INTO tsysIPExclude (Servername, IPaddress, Comment) VALUES (@p0, '10.1.2.4', @p1)", "other" + mark, "Other " + mark);

                string page = _site.Fetch("/Scanning/ScanningMethods/Default.aspx?server=" + Uri.EscapeDataString(server));
                Assert.Contains("<span id=\"scanserver\">" + server + "</span>", page);
                Assert.Contains("<td>OU " + mark + "</td><td>OU=" + mark + ",DC=example</td>", page);
                Assert.Contains("<td>10.1.2.3</td><td>Mine " + mark + "</td>", page);
                Assert.DoesNotContain("Other " + mark, page);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASOU WHERE OU = @p0; DELETE FROM tsysIPExclude WHERE Comment LIKE @p1", "OU " + mark, "% " + mark);
            }
        }

        [Fact]
        public void ARescanOfAScanningTargetAnswersItsQueueRow()
        {
            string target = "target-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                string answer = _site.Fetch("/rescan.aspx?type=5&scanserver=SCANNER1&scantarget=" + target);
                object id = _site.Sql("SELECT ScanId FROM tsysscanqueue WHERE Scantarget = @p0", target);
                Assert.Contains("\"AddedRows\":[[\"" + id + "\",\"" + target + "\",\"5\",\"SCANNER1\"]]", answer);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysscanqueue WHERE Scantarget = @p0", target);
            }
        }

        [Fact]
        public void TheScanTimeOfAnIpRangeCountsEachAddressOnce()
        {
            // 10.0.0.0-10.0.1.255 holds 512 addresses; with a timeout equal to the server's ping threads each
            // address takes one second: 8 minutes 32 seconds.
            string server = "scantime" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                _site.Sql("INSERT INTO tsysASServers (Servername, IPscanThreads) VALUES (@p0, 4)", server);
                string answer = _site.Fetch("/Scanning/ScanningMethods/ScanningServerActions.aspx?action=getscantime",
                    "ipstart=10.0.0.0&ipend=10.0.1.255&timeout=4&servername=" + server);
                Assert.Contains("0 days 0 hours 8 minutes 32 second(s),#000,10.0.0.0-10.0.1.255", answer);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }
    }
}
