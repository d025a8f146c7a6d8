using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The reports the nav bar and the software and scanning masters' menus open (report.aspx?det=...): the report
    /// table's data (ReportJson.aspx, LS.WS.ReportJson over the named query of tsysDBObjects) answers each without an error.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class MenuReportsTests
    {
        private static readonly string[] MenuReports =
        {
            "web50windowssoftware", "web50linuxsoftwaretotal", "web50macsoftwaretotal", "web50scannedlicensekeys",
            "web50scannedantivirus", "web50scannedos", "web50scannedqlservers", "web50scannedinlast7days",
            "web50scannedinlast24hours", "web50neverscannedOS", "web50dnserrors", "web50accessdeniederrors",
            "web50offlineorfirewalled", "web50otherscanningerrors", "web50nolocation", "web50repallassetsdetectedbyassetradar",
            "web50SccmAssets", "web50AssetRadarLogForAllServers&@server=All+Scanservers"
        };

        private readonly ConsoleSite _site;

        public MenuReportsTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void EachMenuReportAnswersWithoutAnError()
        {
            foreach (string report in MenuReports)
                Assert.Contains("\"Error\":false", _site.Fetch("/ReportJson.aspx?det=" + report));
        }
    }
}
