using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The software section's purchased licenses
    /// (Software/licenses/SoftwareLicenses.aspx on LS.CF.LicenseTracking.LoadSoftwareLicences), against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class LicensePagesTests
    {
        private readonly ConsoleSite _site;

        public LicensePagesTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void ThePurchasedLicensesPageListsTheStoredLicenses()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tblLicenses (LicenseidID, softwareName, LicenseOwner, Priceperlicense) VALUES (-77, @p0, @p1, '12')", "Office " + mark, "Owner " + mark);
            try
            {
                // The path as the main menu gives it (nginx maps its case to the page's).
                string page = _site.Fetch("/Software/licenses/softwarelicenses.aspx");
                Assert.Contains("<tr id=\"-77\"><td>Office " + mark + "</td><td></td><td>Owner " + mark + "</td>", page);
            }
            finally
            {
                _site.Sql("DELETE FROM tblLicenses WHERE LicenseidID = -77");
            }
        }
    }
}
