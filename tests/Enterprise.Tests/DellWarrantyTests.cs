using System;
using System.Linq;
using System.Net;
using PrineMex.Utilities.DateSources;
using Ralvorix.WarrantyScanning;
using Ralvorix.WarrantyScanning.Dell;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Dell lookups through DellWarrantyManager and DellWarrantyApiClient, with Dell's answers faked.
    /// </summary>
    public class DellWarrantyTests
    {
        private const string Token = "{'access_token':'t1','expires_in':3600}";
        private const string Basic = "{'startDate':'2021-03-02','endDate':'2024-03-01','serviceLevelDescription':'Basic'}";
        private const string Pro = "{'startDate':'2024-03-02','endDate':'2026-03-01T23:59:59','serviceLevelDescription':'ProSupport'}";

        private static (DellWarrantyManager, FakeHttp) Dell(HttpStatusCode lookupStatus, string records)
        {
            var http = new FakeHttp { Answer = uri => uri.Contains("oauth") ? (HttpStatusCode.OK, Token) : (lookupStatus, records) };
            return (new DellWarrantyManager(new DummyDateTimeService(), new DellWarrantyApiClient(http, 0)), http);
        }

        private static WarrantyApiResult Run(DellWarrantyManager dell, params string[] serials) => dell.GetWarrantyDell(
            serials.Select((s, i) => new DellWarrantyDeviceData { AssetId = i + 1, Serialnumber = s }), "key", "secret", (m, e) => { });

        [Fact]
        public void GetWarrantyDell_PutsEachCoveragePeriodOnTheAsset()
        {
            var (dell, http) = Dell(HttpStatusCode.OK, "[{'serviceTag':'ABC1','shipDate':'2021-03-01','entitlements':[" + Basic + "," + Pro + "]}]");
            WarrantyApiResult result = Run(dell, "ABC1", "XYZ9");

            Assert.Equal("", result.ErrorMessage);
            Assert.Equal(new[] { 1, 2 }, result.SentAssetIds.OrderBy(i => i));
            Warranty[] w = result.Warranties[1].ToArray();
            Assert.Equal(new[] { "Basic", "ProSupport" }, w.Select(x => x.ServiceType));
            Assert.Equal(new DateTime(2021, 3, 2), w[0].WarrantyStartDate);
            Assert.Equal(new DateTime(2026, 3, 1, 23, 59, 59), w[1].WarrantyEndDate);
            Assert.Equal(new DateTime(2021, 3, 1), w[1].ShipDate);
            Assert.Equal(2, result.RequestsDone);
            Assert.Equal(DellWarrantyApiClient.BaseUrl + "PROD/sbil/eapi/v5/asset-entitlements?servicetags=ABC1,XYZ9", http.Requests.Last());
        }

        [Fact]
        public void GetWarrantyDell_KeepsTheFirstRecordOfATag_ForEverySpellingOfTheSerial()
        {
            var (dell, http) = Dell(HttpStatusCode.OK, "[{'serviceTag':null},{'serviceTag':'abc1','entitlements':[" + Basic + "]},{'serviceTag':'ABC1','entitlements':[" + Pro + "]}]");
            WarrantyApiResult result = Run(dell, "ABC1", " abc1 ");

            Assert.EndsWith("servicetags=ABC1", http.Requests.Last());
            Assert.Equal("Basic", Assert.Single(result.Warranties[1]).ServiceType);
            Assert.Same(result.Warranties[1], result.Warranties[2]);
        }

        [Fact]
        public void GetWarrantyDell_RefusedLookupMarksAssetsSentAndDropsTheToken_AGoodOneKeepsIt()
        {
            var (dell, http) = Dell(HttpStatusCode.Unauthorized, "");
            WarrantyApiResult failed = Run(dell, "ABC1");
            http.Answer = uri => uri.Contains("oauth") ? (HttpStatusCode.OK, Token) : (HttpStatusCode.OK, "[]");
            Run(dell, "ABC1");
            WarrantyApiResult third = Run(dell, "ABC1");

            Assert.NotEqual("", failed.ErrorMessage);
            Assert.Equal(new[] { 1 }, failed.SentAssetIds);
            Assert.Equal(1, third.RequestsDone);
            Assert.Equal(2, http.Requests.Count(u => u.Contains("oauth")));
        }
    }
}
